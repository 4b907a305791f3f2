using Microsoft.VisualBasic;
using Microsoft.VisualBasic.ApplicationServices;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic.MyServices.Internal;
using nflib;
using nflib.My;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Runtime.InteropServices;

[StandardModule]
[HideModuleName]
[GeneratedCode("MyTemplate", "11.0.0.0")]
internal sealed partial class MyServices2
{
	[ComVisible(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal sealed class ContextProvider<T0> where T0 : new()
	{
		private readonly ContextValue<T0> context = new ContextValue<T0>();

		internal T0 Instance
		{
			[DebuggerHidden]
			get
			{
				T0 value = context.Value;
				if (value == null)
				{
					value = new T0();
					context.Value = value;
				}
				return value;
			}
		}
	}

	private static readonly ContextProvider<n> computer = new ContextProvider<n>();

	private static readonly ContextProvider<m> application = new ContextProvider<m>();

	private static readonly ContextProvider<User> user = new ContextProvider<User>();

	private static readonly ContextProvider<p> webServices = new ContextProvider<p>();

	[HelpKeyword("My.Computer")]
	internal static n Computer
	{
		[DebuggerHidden]
		get
		{
			return computer.Instance;
		}
	}

	[HelpKeyword("My.Application")]
	internal static m Application
	{
		[DebuggerHidden]
		get
		{
			return application.Instance;
		}
	}

	[HelpKeyword("My.User")]
	internal static User User
	{
		[DebuggerHidden]
		get
		{
			return user.Instance;
		}
	}

	[HelpKeyword("My.WebServices")]
	internal static p WebServices
	{
		[DebuggerHidden]
		get
		{
			return webServices.Instance;
		}
	}
}
