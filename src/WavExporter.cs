/*
 * Exports the first clip in Core_myplayer's storage to a 16-bit PCM WAV file. ShowDialog opens a
 * save dialog that shows the estimated size. Its save button picks an unused file name and opens a
 * progress popup. When that popup shows, a coroutine writes a header, streams the clip in chunks,
 * rewrites the header with the final sizes and closes the popup. The coroutine and WriteHeader
 * share fileStream, pintOutputRate and pintOutputChannels, so the rate and channel count are set
 * before the first header write.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Collections;

public class WavExporter : MonoBehaviour
{
	const int headerSize = 44;
	const int bufferSize = 2048;
	const string export_filename = "_maximized";

	public UIButton mSave;
	public AudioClip Record;

	public GameObject saveDialog_prefab;
	public GameObject dialog_root;
	
	public GameObject loadProgress_prefab;
	public GameObject saveLocation_prefab;


	int pintOutputRate;
	int pintOutputChannels;
	FileStream fileStream;
	UILoadingProgress progress_dialog;
	UITextPopup saveLocationPopup;

	public void ShowDialog()
	{
		Record = GetComponent<Core_myplayer>().storage[0];
		var dialog = NGUITools.AddChild(dialog_root, saveDialog_prefab).GetComponent<UISaveFileDialog>();
		dialog.SetLabelValue(GetEstimatedWavSizeMB(Record), 200f);
		
		EventDelegate.Add(dialog.mSave.onClick, () =>
		{
			string filePath = SearchRootPath() + Record.name + export_filename + ".wav";
			int index = 1;
			// Appends a counter until the name is free, so song_maximized.wav is followed by
			// song_maximized_1.wav, then song_maximized_2.wav.
			while (File.Exists(filePath)) 
			{
				filePath = SearchRootPath() + Record.name + export_filename + "_" + index + ".wav";
				++index;
			}
			if (loadProgress_prefab)
			{
				ShowLoadProgressPopup(Record, filePath);
			}
		});
	}

	void ShowLoadProgressPopup(AudioClip clip, string path)
	{
		progress_dialog = NGUITools.AddChild(dialog_root, loadProgress_prefab).GetComponent<UILoadingProgress>();
		// The write begins only once the progress popup has been shown.
		EventDelegate.Add(progress_dialog.onShow, () =>
			{
				SaveAudioClip(Record, path);
			});

		if (saveLocation_prefab)
		{
			// Cancelling the progress popup opens a second popup that shows the target path.
			EventDelegate.Add(progress_dialog.onCancel, () =>
			{
				saveLocationPopup = NGUITools.AddChild(dialog_root, saveLocation_prefab).GetComponent<UITextPopup>();
				saveLocationPopup.SetMessage(path);
			});
		}
	}

	void SaveAudioClip(AudioClip clip, string path)
	{
		GetComponent<AudioSource>().Stop();
		StartCoroutine(SaveAudioFileRoutine(clip, path));
	}

	IEnumerator SaveAudioFileRoutine(AudioClip clip, string path)
	{
		Debug.Log("Export to wav started: " + path);

		EffectRack rack = GetComponent<EffectRack>();

		pintOutputRate = clip.frequency;
		pintOutputChannels = clip.channels;

		// An IOException while creating the file is logged and ends the coroutine before any audio
		// is read.
		try
		{
			fileStream = new FileStream(path, FileMode.Create);
			WriteHeader();
		}
		catch (System.IO.IOException e)
		{
			Debug.LogException(e);
			yield break;
		}

		int position = 0;
		// position counts interleaved samples, so the limit is samples times channels; GetData
		// takes a frame offset, hence the division by channels.
		while (position < clip.samples * clip.channels)
		{
			float[] data;

			// The last chunk shrinks to what remains: for 5000 interleaved samples, reads start at
			// 0, 2048 and 4096, and the last one holds 904.
			if (position > clip.samples * clip.channels - bufferSize)
			{
				data = new float[clip.samples * clip.channels - position];
			}
			else
			{
				data = new float[bufferSize];
			}
			clip.GetData(data, position / clip.channels);
			ConvertAndWrite(data);

			position += bufferSize;

			// After every 20 chunks (40960 samples) the coroutine waits for the end of the frame
			// and lets the frame finish.
			if (position % (bufferSize * 20) == 0)
			{
				yield return new WaitForEndOfFrame();
			}
		}

		// The header was first written before any data, so its size fields are rewritten from the
		// final stream length.
		long fileSize = fileStream.Length;
		fileStream.Position = 0;
		WriteHeader(fileSize);

		if (fileStream != null)
			fileStream.Close();

		if (progress_dialog)
		{
			progress_dialog.Close();
		}

		Debug.Log("Export to wav completed!");

		

		yield return null;
	}

	private void ConvertAndWrite(float[] dataSource)
	{
		Int16[] inputData = new Int16[dataSource.Length];

		Byte[] output = new Byte[dataSource.Length * 2];

		int rescaleFactor = Int16.MaxValue; //to convert float to Int16   

		for (int i = 0; i < dataSource.Length; i++)
		{
			// Scales floats in the range -1 to 1 to 16-bit values, so 0.5 becomes 16383. Each
			// sample takes two bytes in BitConverter's byte order.
			inputData[i] = (short)(dataSource[i] * rescaleFactor);

			Byte[] bytes = BitConverter.GetBytes(inputData[i]);
			bytes.CopyTo(output, i * 2);
		}
		fileStream.Write(output, 0, output.Length);
	}

	private void WriteHeader(long length = 0)
	{
		fileStream.Seek(0, SeekOrigin.Begin);

		Byte[] riff = Encoding.UTF8.GetBytes("RIFF");
		fileStream.Write(riff, 0, 4);

		// The RIFF size is the whole file minus the 8 bytes of the RIFF id and this size field.
		Byte[] chunkSize = BitConverter.GetBytes(fileStream.Length - 8);
		fileStream.Write(chunkSize, 0, 4);

		Byte[] wave = Encoding.UTF8.GetBytes("WAVE");
		fileStream.Write(wave, 0, 4);

		Byte[] fmt = Encoding.UTF8.GetBytes("fmt ");
		fileStream.Write(fmt, 0, 4);

		// 16 is the fmt chunk length for PCM, and format 1 marks uncompressed PCM.
		Byte[] subChunk1 = BitConverter.GetBytes(16);
		fileStream.Write(subChunk1, 0, 4);

		UInt16 fmtSize = 1;
		Byte[] audioFormat = BitConverter.GetBytes(fmtSize);
		fileStream.Write(audioFormat, 0, 2);

		Byte[] numChannels = BitConverter.GetBytes((UInt16)pintOutputChannels);
		fileStream.Write(numChannels, 0, 2);

		Byte[] sampleRate = BitConverter.GetBytes(pintOutputRate);
		fileStream.Write(sampleRate, 0, 4);

		// Two bytes for each channel make a frame: 4 for stereo, so 176400 bytes per second at
		// 44100 Hz.
		Byte[] byteRate = BitConverter.GetBytes(pintOutputRate * pintOutputChannels * 2);
		fileStream.Write(byteRate, 0, 4);

		UInt16 blockAlign = (UInt16)(pintOutputChannels * 2);

		Byte[] blockSize = BitConverter.GetBytes(blockAlign);
		fileStream.Write(blockSize, 0, 2);

		UInt16 bps = 16;
		Byte[] bitsPerSample = BitConverter.GetBytes(bps);
		fileStream.Write(bitsPerSample, 0, 2);

		Byte[] datastring = Encoding.UTF8.GetBytes("data");
		fileStream.Write(datastring, 0, 4);

		// The data size is everything after the 44-byte header.
		Byte[] subChunk2 = BitConverter.GetBytes(fileStream.Length - headerSize);
		fileStream.Write(subChunk2, 0, 4);

	}

	//calculation from sample count, channel count and 16-bit depth
	public float GetEstimatedWavSizeMB(AudioClip clip)
	{
		// Takes the AudioSource clip's sample count times Record's channels times 2 bytes, then
		// divides by 1024 twice. A 44100-sample stereo clip gives 176400 bytes, about 0.168 MB.
		return GetComponent<AudioSource>().clip.samples * Record.channels * 2 / 1024f / 1024f;
	}

	string SearchRootPath()
	{
		//*nix sdcard path
		const string root = "/storage/emulated/0/";

		if (Directory.Exists(root))
		{
			return root + "Music/";
		}
		else
		{
			return "/sdcard/Music/";
		}
	}
}
