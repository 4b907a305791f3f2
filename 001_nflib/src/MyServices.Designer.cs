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
internal sealed partial class MyServices
{
	[ComVisible(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal sealed class ContextProvider<T> where T : new()
	{
		private readonly ContextValue<T> context = new ContextValue<T>();

		internal T Instance
		{
			[DebuggerHidden]
			get
			{
				T value = context.Value;
				if (value == null)
				{
					value = new T();
					context.Value = value;
				}
				return value;
			}
		}
	}

	private static readonly ContextProvider<MyComputer> computer = new ContextProvider<MyComputer>();

	private static readonly ContextProvider<MyApplication> application = new ContextProvider<MyApplication>();

	private static readonly ContextProvider<User> user = new ContextProvider<User>();

	private static readonly ContextProvider<MyWebServices> webServices = new ContextProvider<MyWebServices>();

	[HelpKeyword("My.Computer")]
	internal static MyComputer Computer
	{
		[DebuggerHidden]
		get
		{
			return computer.Instance;
		}
	}

	[HelpKeyword("My.Application")]
	internal static MyApplication Application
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
	internal static MyWebServices WebServices
	{
		[DebuggerHidden]
		get
		{
			return webServices.Instance;
		}
	}
}
