// Stand-in for the TigerForge plug-in: CheatToolkit.cs names the namespace and uses nothing in it.
namespace TigerForge { }
