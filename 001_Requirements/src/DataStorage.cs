/// <summary>
/// Base for storage of named byte arrays and text lines; subclasses may honor useDataCompression
/// and tag compressed bytes with COMPRESSED_DATA_HEADER.
/// </summary>
public abstract class DataStorage
{
	public const byte COMPRESSED_DATA_HEADER = 1;

	public bool useDataCompression;

	protected DataStorage ()
	{
	}

	public abstract void WriteAllBytes (string name, byte[] bytes);

	public abstract void WriteAllLines (string name, string[] lines);

	public abstract string[] ReadAllLines (string name);

	public abstract byte[] ReadAllBytes (string name);
}
