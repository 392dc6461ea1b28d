/*
 * Browses the file system from the drive root and adds chosen mp3 or wav files to a player's
 * playlist. The 'FillFolder' button, remembered in _Start, opens the browser. It sets the Escape
 * message, loads the root listing, unmaps itself and tells core NofPlayer to enable playlist
 * filling; an 'EnableFillFolders' message maps it again. DirLoad fills the 'grid' with copies of
 * the 'prefab' entry, each holding its full path in a 'path' label and mapped to 'back', 'folder'
 * or 'file'. Clicking a file loads it as an AudioClip in coroutines, and LateUpdate repositions
 * the grid once after each listing.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class Core_Folders : Core
{  
    /// <summary>
    /// Set only by _Start on a 'FillFolder' button; _ReciveMessage and LoadAudioFile need it to be
    /// set.
    /// </summary>
    private GameObject FoldersOpener;
    /// <summary>
    /// Number of the core that receives this browser's Escape message and the 'EnableFillPlaylist'
    /// message.
    /// </summary>
    public int NofPlayer;

    /// <summary>
    /// Set after a listing so that LateUpdate lays out the grid once, after the new entries exist.
    /// </summary>
    private bool isNeedReposition = false;
    public override void _Start(GameObject obj)
    {
        switch (GetFunc(obj))
        {
            case "FillFolder":
                FoldersOpener = obj;
                break;
            default:
                break;
        }
    }
    public override void _OnClick(GameObject obj)
    {
        switch (GetFunc(obj))
        {
            case "FillFolder":
                SetEscapeMessege("Back", NofPlayer);
                obj.GetComponent<UIButton>().normalSprite = "Back_off";
                obj.GetComponent<UIButton>().hoverSprite = "Back_off";
                obj.GetComponent<UIButton>().pressedSprite = "Back-On";
                DirLoad(SearchRootPath());
                // Removing the mapping makes further clicks on the opener do nothing here until
                // 'EnableFillFolders' restores it.
                DeAssociate(obj);
                _SendMessege("EnableFillPlaylist", number, NofPlayer);
                break;
            case "back":
                Debug.Log("back");
                DirLoad(obj.transform.FindChild("path").GetComponent<UILabel>().text);
                break;
            case "folder":
                Debug.Log("folder");
                DirLoad(obj.transform.FindChild("path").GetComponent<UILabel>().text);
                break;
            case "file":
                Debug.Log("file");
                // The button is disabled while loading and enabled again only after a successful
                // load.
                obj.GetComponent<UIButton>().isEnabled = false;
                StartCoroutine(DoLoadAudioFile(0.2f, obj.transform.FindChild("path").GetComponent<UILabel>().text, obj));                
                break;
            default:
                break;
        }
    }
    public override void _ReciveMessage(string func, int from)
    {
        // Only messages from cores 1 and 2 are handled.
        if (from == 1 || from == 2)
            switch (func)
            {
                case "EnableFillFolders":
                    Associate(FoldersOpener, "FillFolder");
                    break;           
                default:
                    break;
            }
    }
    void ClearScrollView()
    {
        // Destroy is deferred to the end of the frame, so childCount stays the same through the
        // loop and every child is removed.
        for (int i = 0; i < GetObjByFunc("grid")[0].GO.transform.childCount; i++)
            Destroy(GetObjByFunc("grid")[0].GO.transform.GetChild(i).gameObject);
    }
    void DirLoad(string scr_path)
    {        
        Debug.Log(scr_path);
        ClearScrollView();
        int i;
        GameObject obj_go;

        /***back***/
        string back = UpFolder(scr_path);
        // No back entry is added at the root or when the path has no parent.
        if (back != scr_path && scr_path != SearchRootPath())
        {            
            obj_go = GameObject.Instantiate(GetObjByFunc("prefab")[0].GO);            
            obj_go.transform.parent = GetObjByFunc("grid")[0].GO.transform;
            obj_go.transform.localScale = new Vector3(1f, 1f, 1f);
            obj_go.GetComponent<UIWidget>().width = (int)GetObjByFunc("ScrollView")[0].GO.GetComponent<UIPanel>().width;
            obj_go.transform.FindChild("Label").GetComponent<UILabel>().text = "<<";
            obj_go.transform.FindChild("path").GetComponent<UILabel>().text = back;
            obj_go.GetComponent<UIDragScrollView>().scrollView = GetObjByFunc("ScrollView")[0].GO.GetComponent<UIScrollView>();            
            Associate(obj_go, "back"); 
        }        
        try//directories
        {
            string[] folders = Directory.GetDirectories(scr_path);
            if (folders.Length > 0)
            {
                for (i = 0; i < folders.Length; i++)
                {
                    obj_go = GameObject.Instantiate(GetObjByFunc("prefab")[0].GO);
                    obj_go.transform.parent = GetObjByFunc("grid")[0].GO.transform;
                    obj_go.transform.localScale = new Vector3(1f, 1f, 1f);
                    obj_go.GetComponent<UIWidget>().width = (int)GetObjByFunc("ScrollView")[0].GO.GetComponent<UIPanel>().width;
                    obj_go.transform.FindChild("Label").GetComponent<UILabel>().text = FolderName(folders[i]);
                    obj_go.transform.FindChild("path").GetComponent<UILabel>().text = folders[i];
                    obj_go.GetComponent<UIDragScrollView>().scrollView = GetObjByFunc("ScrollView")[0].GO.GetComponent<UIScrollView>();
                    Associate(obj_go, "folder");                    
                }
            }

            string[] files = Directory.GetFiles(scr_path);
            if (files.Length > 0)
            {
                for (i = 0; i < files.Length; i++)
                {
                    FileInfo info = new FileInfo(files[i]);
                    bool large = false;
                    if (info.Length >38000000)
                    {
                        large = true;
                    }
                    // Only names ending in lowercase mp3 or wav and no larger than 38000000 bytes
                    // are listed, shown in green and placed after all folders.
                    if (GetPostfixByPath(files[i])=="mp3" || GetPostfixByPath(files[i])=="wav") 
                        if (!large)
                        {
                            obj_go = GameObject.Instantiate(GetObjByFunc("prefab")[0].GO);
                            obj_go.transform.parent = GetObjByFunc("grid")[0].GO.transform;
                            obj_go.transform.localScale = new Vector3(1f, 1f, 1f);
                            obj_go.GetComponent<UIWidget>().width = (int)GetObjByFunc("ScrollView")[0].GO.GetComponent<UIPanel>().width;
                            obj_go.transform.FindChild("Label").GetComponent<UILabel>().text = FolderName(files[i], false);
                            obj_go.transform.FindChild("path").GetComponent<UILabel>().text = files[i];
                            obj_go.transform.FindChild("Background").GetComponent<UISprite>().color = new Color32(0, 200, 0, 255);
                            obj_go.GetComponent<UIButton>().defaultColor = new Color32(0, 200, 0, 255);
                            obj_go.GetComponent<UIButton>().hover = new Color32(0, 200, 0, 255);
                            obj_go.GetComponent<UIDragScrollView>().scrollView = GetObjByFunc("ScrollView")[0].GO.GetComponent<UIScrollView>();
                            Associate(obj_go, "file"); 
                        }
                }
            }       
            isNeedReposition = true;
        }
        catch (UnauthorizedAccessException)
        {
            // If a folder can't be read, its parent is loaded instead; the root has none.
            if (UpFolder(scr_path) != scr_path) DirLoad(UpFolder(scr_path));
        }
    }
    //back
    string UpFolder(string str_input)
    {
        // Returns the path up to and including the last separator before the final character, so a
        // trailing separator is ignored: 'C:/a/b' gives 'C:/a/', and 'C:/a/' gives 'C:/'. A path
        // with no separator in that range, such as 'C:/' or '/', comes back unchanged, which marks
        // the root.
        string resu = string.Empty;
        string temp = string.Empty;
        int i;
        int count = 1;
        for (i = 0; i < str_input.Length - 1; i++)
        {
            temp += str_input[i];
            if (str_input[i] == '/' || str_input[i] == '\\')
            {
                count--; 
                resu += temp;
                temp = string.Empty;
            }
        }
        if (count > 0) return str_input;
        return resu;
    }
    //Search path
    string SearchRootPath()
    {
        string path = Application.dataPath;
        // Climbs from the data folder until UpFolder returns its input: 'C:/Game/Data' becomes
        // 'C:/Game/', then 'C:/', and stops there.
        while (path != UpFolder(path))
        {
            try
            {
                path = UpFolder(path);
            }
            catch (UnauthorizedAccessException e)
            {
                Debug.LogException(e);
                break;
            }
        }
        return path;
    }
    //***FindNameInFolder***
    string FolderName(string Path, bool isFolder = true)
    {
        string resu = string.Empty;        
        // Keeps only the text after the last separator; a trailing separator gives an empty
        // string.
        for (int i = 0 ; i < Path.Length; i++)
        {
            resu += Path[i];
            if (Path[i] == '/' || Path[i] == '\\')
                resu = string.Empty;
        }
        return resu;
    }
    //MusicOpen
    string GetPostfixByPath(string path)
    {
        string resu= string.Empty;
        // Takes the last three characters, case-sensitive; the path needs at least three
        // characters.
        for (int i = path.Length - 3; i < path.Length; i++)
            resu += path[i];
        return resu;
    }
    //get music
    //never touch, let it be
    IEnumerator DoLoadAudioFile(float waitTime, string path, GameObject entry)
    {
        yield return new WaitForSeconds(waitTime);
        StartCoroutine(LoadAudioFile(path, entry));
    }
    IEnumerator LoadAudioFile(string path, GameObject entry)
    {
        AudioClip new_clip = null;
        string type = GetPostfixByPath(path);
        // Three URL forms are tried in turn, each only if the previous one reported an error.
        WWW www = new WWW("file: //" + path);
        yield return www;
        if (www.error != null)
        {
            Debug.Log(www.error);
            www = new WWW("file://" + path);
            yield return www;
            if (www.error != null)
            {
                Debug.Log(www.error);
                www = new WWW("file:///" + path);
                yield return www;
                if (www.error != null)
                {
                    Debug.Log(www.error);
                }
            }
        }

        // Only mp3 and wav give a clip; any other ending leaves new_clip null.
        if (type == "mp3")
        {
            if (www.error == null)
            {
                new_clip = www.GetAudioClip(false, false, AudioType.MPEG);
            }
        }
        else if (type == "wav")
        {
            if (www.error == null)
            {
                new_clip = www.GetAudioClip(false, false, AudioType.WAV);
            }
        }
        if (www.error == null)
        {
            // The entry stays disabled if every URL failed or the download is not complete.
            if (www.progress == 1)
            {
                entry.GetComponent<UIButton>().isEnabled = true;
                Debug.Log("load is complite platform =" + Application.platform);
                // Names the clip after the file without its four-character extension:
                // '/music/song.mp3' gives 'song'.
                new_clip.name = FolderName(entry.transform.FindChild("path").GetComponent<UILabel>().text.Substring(0, entry.transform.FindChild("path").GetComponent<UILabel>().text.Length - 4), false);
                // Requires a button mapped to 'playlist' that carries Core_myplayer.
                GetObjByFunc("playlist")[0].GO.GetComponent<Core_myplayer>().playlist.Add(new_clip);
                FoldersOpener.SendMessage("OnClick");
                www = null;
                Resources.UnloadUnusedAssets();
            }
        }
    }
    void SetSprite(GameObject obj, string SpriteName)
    {
        // Leaves the sprite unchanged when there is no atlas or the atlas lacks the named sprite.
        if (obj.transform.FindChild("Background").GetComponent<UISprite>().atlas == null ||
            obj.transform.FindChild("Background").GetComponent<UISprite>().atlas.GetSprite(SpriteName) == null)
            return;
        obj.transform.FindChild("Background").GetComponent<UISprite>().spriteName = SpriteName;
    }
    void Awake()
    {
        _init(buttons, functions);
    }
    void Start()
    {
    }

    void Update()
    {
    }
    void LateUpdate()
    {
        if (isNeedReposition)
        {
            // Lays out the new entries and refreshes the scroll view, then clears the flag so this
            // runs once per listing.
            GetObjByFunc("grid")[0].GO.GetComponent<UIGrid>().Reposition();
            GetObjByFunc("ScrollView")[0].GO.GetComponent<UIScrollView>().UpdatePosition();
            isNeedReposition = false;
        }
    }
}
