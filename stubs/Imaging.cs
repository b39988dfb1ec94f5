// Stand-in for the PlayStation Mobile runtime (Sce.PlayStation.Core.Imaging): app.cs only names this namespace.
namespace Sce.PlayStation.Core.Imaging
{
	internal static class Namespace
	{
	}
}
