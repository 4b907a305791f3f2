using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using nflib.My;
using System.CodeDom.Compiler;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

[StandardModule]
[DebuggerNonUserCode]
[HideModuleName]
internal sealed class SettingsAccess
{
	[HelpKeyword("My.Settings")]
	internal static MySettings Settings
	{
		get
		{
			return MySettings.Default;
		}
	}
}
