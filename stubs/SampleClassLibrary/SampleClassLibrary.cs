// Stands in for a sample library the game names in a using directive and never calls.
namespace SampleClassLibrary
{
	// A namespace with no type is not visible from other assemblies; this type makes it exist.
	internal static class Placeholder
	{
	}
}
