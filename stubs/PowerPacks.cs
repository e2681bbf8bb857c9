// Stand-in for the Visual Basic Power Packs assembly, which tools.cs names in a using directive.
// No package registry reachable here serves it, and tools.cs calls nothing of it, so the empty
// namespace is all that the build needs.
namespace Microsoft.VisualBasic.PowerPacks
{
}
