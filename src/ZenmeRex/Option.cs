/*
 * An enum named Option in ZenmeRex, with the values Tranform and Vector.
 */
namespace ZenmeRex
{
	public enum Option { Tranform, Vector }
}
