/*
 * Declares an empty public class with no members and no behaviour of its own.
 */
namespace IxdaRen.Internal.SwiftShadows {
	public class RecompiledMarker { }
}
