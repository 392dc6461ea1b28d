/*
 * Chooses the localization language from the build config. Start copies the build languages and
 * the project's available languages from the parsed config. SetLanguages drops any build language
 * the project lacks, then uses the one left or, when several remain, matches the device language
 * against them. The languages and sys_languages arrays are parallel, so the same index pairs a
 * code with a system language.
 */
using UnityEngine;
using DraviRa;
using System.Collections.Generic;

public class Parser : MonoBehaviour {

	/// <summary>
	/// GB and AU also map to English. The device loop stops at the first match, so an English
	/// device gets EN if it is present, otherwise GB, then AU.
	/// </summary>
	private string[] languages = {"EN","CN","DE","ES","FR","IT","JP","KR","PL","PT","RU","GB","AU","TR","IN","DK"};
	private SystemLanguage[] sys_languages = {SystemLanguage.English,SystemLanguage.Chinese,SystemLanguage.German,SystemLanguage.Spanish,SystemLanguage.French,SystemLanguage.Italian,
		SystemLanguage.Japanese,SystemLanguage.Korean,SystemLanguage.Polish,SystemLanguage.Portuguese,SystemLanguage.Russian,SystemLanguage.English,SystemLanguage.English,SystemLanguage.Turkish,
		SystemLanguage.Indonesian,SystemLanguage.Danish};

	private List<string> avaliable_languages;

	[HideInInspector]
	public List<string>  build_languages;

	[HideInInspector]
	public string payment;
	
	private void Start()
	{	
		AMProjectInfo projInfo = AMParseJsonConfig.GetAMProjectInfo ();
		AMBuildParams buildInfo = AMParseJsonConfig.GetAMBuildParams ();
		// If either config is missing, the language stays unchanged.
		if (projInfo != null && buildInfo != null) {
			build_languages = new List<string>();
			for (int i = 0; i < buildInfo.language.Length; i++) {
				build_languages.Add (buildInfo.language[i]);
			}

			avaliable_languages = new List<string>();
			for (int i = 0; i < projInfo.availableLanguages.Length; i++) {
				avaliable_languages.Add (projInfo.availableLanguages[i]);
			}

			if (build_languages.Count > 0) {
				SetLanguages ();
			}
		} else {
			Debug.LogWarning("MAD TEMPLATE WARNING: Parser could not found config files or AMConfigParser script. Localization isn't set!");
		}
	}

	private void SetLanguages ()
	{

		// Removals are collected first, because removing inside the index loop would skip the
		// element after each removal.
		List <string> toRemove = new List<string> ();
		for (int i = 0; i < build_languages.Count; i++) {
			if (!avaliable_languages.Contains (build_languages[i])) {
				Debug.LogError ("MAD TEMPLATE WARNING: Language " + build_languages[i] + " is not avaliable for this project");				
				toRemove.Add (build_languages[i]);
			}
		}

		foreach (string s in toRemove) {
			build_languages.Remove (s);
		}

		if (build_languages.Count == 0) {
			Debug.LogWarning("MAD TEMPLATE WARNING: No avaliable languages found!");
			return;
		} else if (build_languages.Count > 1) {

			// With several build languages the device language decides among them. EN, or else the
			// first build language, is used when it is not among them.
			Localization.language = build_languages.Contains ("EN") ? "EN" : build_languages [0];
			for(int i = 0; i < languages.Length; i++) {			
				if(Application.systemLanguage == sys_languages[i] && build_languages.Contains (languages[i])) {
					Localization.language = languages[i];
					break;
				}
			}
		} else {
			// With exactly one language left, it is used whatever the device language is.
			Localization.language = languages [GetLangIndex (build_languages [0])];
		}
	}
	
	private int GetLangIndex(string lang)
	{	
		for(int i = 0; i < languages.Length; i++) {
			if (lang == languages [i]) {
				return i;
			}
		}
		// -1 means the code is not in languages.
		return -1;
	}
}
