/*
 * Block kinds; each value indexes BlockCreator.blockSprites in this order.
 */
namespace NekoKaidan
{
	public enum BlockType
	{
		Normal,
		Goal,
		Blind,
		Front,
		Fire,
	}
}
