/*
 * Binary save contract; ReadSaveData must read fields in the order WriteSaveData wrote them.
 */
using System.IO;

public interface Savable
{
	void WriteSaveData(BinaryWriter writer);
	void ReadSaveData(BinaryReader read);
}
