/*
 * Downloads a file from url, saves it in the TEMP directory as the product name plus .exe, starts
 * it and quits the application, showing progress on a slider and a text label. Upgrade sets the
 * path and starts DownloadAndSave. DownloadAndSave starts ShowProgress, which polls the shared www
 * request every 0.1 seconds until it is done. Close disposes an unfinished request and hides the
 * dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class UpdateDialog : MonoBehaviour
{
	private void Start()
	{
		// Both the download and the save phase report progress as a fraction from 0 to 1, so the
		// slider range matches them.
		this.slider.minValue = 0f;
		this.slider.maxValue = 1f;
	}

	public void Upgrade()
	{
		UnityEngine.Debug.Log(string.Empty + Environment.GetEnvironmentVariable("TEMP"));
		this.pathToDownload = Environment.GetEnvironmentVariable("TEMP") + "\\" + Application.productName + ".exe";
		base.StartCoroutine(this.DownloadAndSave());
	}

	public void Close()
	{
		base.StopCoroutine(this.DownloadAndSave());
		base.StopCoroutine(this.ShowProgress(this.www));
		if (this.www != null && !this.www.isDone)
		{
			this.www.Dispose();
		}
		base.gameObject.SetActive(false);
	}

	private IEnumerator DownloadAndSave()
	{
		this.text.text = "Downloading...";
		this.www = new WWW(this.url);
		base.StartCoroutine(this.ShowProgress(this.www));
		yield return this.www;
		if (!string.IsNullOrEmpty(this.www.error))
		{
			this.text.text = "Download failed\n" + this.www.error;
			yield break;
		}
		byte[] bytes = this.www.bytes;
		this.text.text = "Saving to disk...";
		this.WriteAllBytes(this.pathToDownload, bytes, 4096);
		yield break;
	}

	private IEnumerator ShowProgress(WWW www)
	{
		while (!www.isDone)
		{
			// The F format rounds progress to two decimals before it reaches the slider, so 0.456
			// becomes 0.46.
			this.slider.value = Convert.ToSingle(www.progress.ToString("F"));
			this.text.text = "Downloading...\n" + string.Format("{0:P1}", www.progress);
			yield return new WaitForSeconds(0.1f);
		}
		yield break;
	}

	private void WriteAllBytes(string fileName, byte[] bytes, int chunkSizeDesired = 4096)
	{
		FileStream fileStream = new FileStream(fileName, FileMode.Create);
		BinaryWriter binaryWriter = new BinaryWriter(fileStream);
		int remaining = bytes.Length;
		int offset = 0;
		while (remaining > 0)
		{
			// The last chunk is whatever remains, so 10000 bytes are written as 4096, 4096 and
			// 1808.
			int chunkSize = UnityEngine.Mathf.Min(chunkSizeDesired, remaining);
			binaryWriter.Write(bytes, offset, chunkSize);
			offset += chunkSize;
			remaining -= chunkSize;
			this.slider.value = (float)offset / (float)bytes.Length;
			this.text.text = "Saving to disk...\n" + string.Format("{0:P1}", (float)offset / (float)bytes.Length);
		}
		binaryWriter.Close();
		fileStream.Close();
		this.text.text = "Saved in disk";
		System.Diagnostics.Process.Start(fileName);
		Application.Quit();
	}

	public string url;

	private string pathToDownload;

	public Text text;

	private WWW www;

	public Slider slider;
}
