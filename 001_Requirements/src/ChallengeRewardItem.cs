using System.IO;

public class ChallengeRewardItem : Savable
{
    /// <summary>
    /// The item description loader.
    /// </summary>
    public DescriptionLoader itemDescriptionLoader;
    /// <summary>
    /// The count.
    /// </summary>
    public int count = 1;

    /// <summary>
    /// Initializes a new instance of the <see cref="ChallengeRewardItem"/> class.
    /// </summary>
    public ChallengeRewardItem(int itemDescriptionId, int count)
    {
        this.itemDescriptionLoader = new DescriptionLoader(itemDescriptionId);
        this.count = count;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ChallengeRewardItem"/> class.
    /// </summary>
    public ChallengeRewardItem() { }

    /// <summary>
    /// Gets the item description.
    /// </summary>
    /// <value>The item description.</value>
    public Description itemDescription
    {
        get
        {
            return itemDescriptionLoader.description;
        }
    }

    /// <summary>
    /// Writes the save data.
    /// </summary>
    /// <param name="writer">Writer.</param>
    public void WriteSaveData(System.IO.BinaryWriter writer)
    {
        writer.Write(count);
        writer.Write(itemDescriptionLoader.descriptionId);
    }

    /// <summary>
    /// Reads the save data.
    /// </summary>
    /// <param name="reader">Reader.</param>
    public void ReadSaveData(System.IO.BinaryReader reader)
    {
        count = reader.ReadInt32();
        itemDescriptionLoader = new DescriptionLoader(reader.ReadInt32());
    }
}
