using Soomla;

namespace Soomla.Example
{
	// The game's store assets, handed to the store by StoreFrontChilieStart.
	public class ChilieStoreFront : IStoreAssets
	{
	}
}
