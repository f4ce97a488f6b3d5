/*
 * Saves named data under the app's persistent data folder. On Android only, every write is
 * mirrored to a second fixed folder, which reads fall back to when the main file is missing. Byte
 * data is stored behind a one-byte header: 1 followed by a BZip2 stream when useDataCompression is
 * set, otherwise 0 followed by the raw bytes. ReadAllBytes checks that header, so files written
 * either way read back as the original bytes.
 */
using System.IO;
using System;
using UnityEngine;

public class LocalDataStorage : DataStorage
{
	public LocalDataStorage ()
	{
	}

	public override void WriteAllBytes (string name, byte[] bytes)
	{
		MemoryStream output = new MemoryStream ();
		
		Stream outputToCompress = output;
		
		if (useDataCompression) {
			// The header byte goes to the raw stream before the wrapping, so it can be read
			// without decompressing.
			outputToCompress.WriteByte (COMPRESSED_DATA_HEADER);
			outputToCompress = new Ionic.BZip2.BZip2OutputStream (output);
		} else {
			outputToCompress.WriteByte (0);
		}
		
		outputToCompress.Write (bytes, 0, bytes.Length);
		outputToCompress.Flush ();
		// Closing the BZip2 stream finishes the compressed data, so ToArray must come after it.
		// MemoryStream.ToArray still works on a closed stream.
		outputToCompress.Close ();
		
		byte[] outputBytes = output.ToArray ();
		output.Close ();
		
		WriteBytesToFile (outputBytes, GetFilePath (name));

		string backupFilePath = GetBackupFilePath (name);

		if (backupFilePath != null) {
			WriteBytesToFile (outputBytes, backupFilePath);
		}
	}

	private void WriteBytesToFile (byte[] bytes, string path)
	{
		Stream fileStream = null;
		
		try {
			// FileMode.Create truncates an existing file. Any failure here is swallowed, so
			// callers get no sign that the write did not happen.
			fileStream = new FileStream (path, FileMode.Create);
			
			fileStream.Write (bytes, 0, bytes.Length);
			fileStream.Flush ();
		} catch {
		}
		
		if (fileStream != null) {
			fileStream.Close ();
		}
	}

	public override void WriteAllLines (string name, string[] lines)
	{
		// Lines are written as plain text with no header or compression, and exceptions from
		// File.WriteAllLines reach the caller.
		File.WriteAllLines (GetFilePath (name), lines);

		string backupFilePath = GetBackupFilePath (name);
		
		if (backupFilePath != null) {
			File.WriteAllLines (backupFilePath, lines);
		}
	}

	public override string[] ReadAllLines (string name)
	{
		string path = GetFilePath (name);
		
		if (!File.Exists (path)) {
			path = GetBackupFilePath (name);
		}
		
		if (File.Exists (path)) {
			return File.ReadAllLines (path);
		}
		
		// Returns null, not an empty array, when neither file exists. Off Android the backup path
		// is null, and File.Exists returns false for it.
		return null;
	}

	public override byte[] ReadAllBytes (string name)
	{
		Stream input = null;
		try {
			string path = GetFilePath (name);

			if (!File.Exists (path)) {
				path = GetBackupFilePath (name);
			}

			if (File.Exists (path)) {
				input = new FileStream (path, FileMode.Open);
				
				// A header of 0, or -1 for an empty file, leaves the stream unwrapped, and the
				// rest is read as raw bytes.
				int compressedDataHeader = input.ReadByte ();
				
				if (compressedDataHeader == COMPRESSED_DATA_HEADER) {
					input = new Ionic.BZip2.BZip2InputStream (input);
				}
				
				MemoryStream output = new MemoryStream ();
				
				byte[] buffer = new byte[1000];
				int count;
				
				while ((count = input.Read (buffer, 0, buffer.Length)) > 0) {
					output.Write (buffer, 0, count);
				}
				
				input.Close ();
				
				byte[] outputBytes = output.ToArray ();
				output.Close ();
				
				return outputBytes;
			}
		} catch (Exception e) {
			if (input != null) {
				input.Close ();
			}
			DebugUtils.Log (e.Message);
			DebugUtils.Log (e.StackTrace);
		} 
		
		return null;
	}

	private string GetFilePath (string name)
	{
		return Application.persistentDataPath + "/" + name;
	}

	private string GetBackupFilePath (string name)
	{
		if (Application.platform == RuntimePlatform.Android) {
			return "/data/data/com.example.penguingame/files/" + name;
		}

		return null;
	}
}
