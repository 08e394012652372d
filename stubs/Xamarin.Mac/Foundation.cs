// Stands in for Xamarin.Mac's Foundation on machines without macOS: only the members MacMBoxExport calls.
using System;

namespace Foundation
{
	public class NSObject : IDisposable
	{
		public NSObject()
		{
		}

		public NSObject(IntPtr handle)
		{
		}

		public virtual void AwakeFromNib()
		{
		}

		// There is no native object behind it here, so there is nothing to release.
		public void Dispose()
		{
		}
	}

	// Only passed as null: the storyboard lies beside the program.
	public class NSBundle : NSObject
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public sealed class OutletAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ActionAttribute : Attribute
	{
		public ActionAttribute(string selector)
		{
			Selector = selector;
		}

		public string Selector { get; }
	}
}
