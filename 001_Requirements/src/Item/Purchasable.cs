/*
 * Holds a purchasable's price as a single public integer field, cost.
 */
namespace Item
{
    public class Purchasable
    {
        public int cost;
    }
}
