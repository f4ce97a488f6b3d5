/*
 * Stores nothing. Writes are ignored and reads return empty arrays, whatever the name or the
 * compression flag.
 */
using UnityEngine;

public class ICloudDataStorage : DataStorage
{
	public ICloudDataStorage ()
	{
	}

	public override void WriteAllBytes (string name, byte[] bytes)
	{
	}

	public override void WriteAllLines (string name, string[] lines)
	{
	}

	public override string[] ReadAllLines (string name)
	{
		return new string[0];
	}

	public override byte[] ReadAllBytes (string name)
	{
		return new byte[0];
	}
}
