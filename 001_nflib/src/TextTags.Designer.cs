using System.CodeDom.Compiler;
using Microsoft.VisualBasic.CompilerServices;

[StandardModule]
internal sealed class TextTags
{
	private static string firstTag;

	private static string secondTag;

	private static string thirdTag;
}
