using Xunit;

namespace Tests
{
	/// <summary>The engine stand-in is one static world: every test that runs the game joins this collection, so
	/// they run one after another ([Collection(EngineCollection.Name)]).</summary>
	[CollectionDefinition(Name, DisableParallelization = true)]
	public class EngineCollection
	{
		public const string Name = "Engine";
	}
}
