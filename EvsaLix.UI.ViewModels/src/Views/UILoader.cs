/*
 * Base for UI loaders: subclasses add UI to an IUIBuilder in Load, may prepare in PreLoad, which
 * does nothing by default, and Unload ends the loader by disposing it.
 */
using System;
using System.Windows;
using System.Threading.Tasks;
using EvsaLix.Configuration;
using EvsaLix.Extensions;
using EvsaLix.UI.Configuration;
using EvsaLix.UI.ViewModels;
using EvsaLix.Diagnostics;

namespace EvsaLix.UI.Views
{
	public abstract class UILoader : AsyncDisposableBase, IUILoader, IUILoaderElement
	{
		public abstract Task Load(IUIBuilder builder);

		public virtual Task PreLoad(IUIBuilder builder)
		{
			return Task.CompletedTask;
		}

		public async Task Unload()
		{
			await DisposeAsync().ConfigureAwait(false);
		}

		protected override async ValueTask DisposeAsync(bool disposing)
		{
			if (disposing)
			{
				await Unload().ConfigureAwait(false);
			}

			await base.DisposeAsync(disposing).ConfigureAwait(false);
		}

		public Task Load(IUIBuilderVisitor visitor)
		{
			// The cast binds the call to the visitor's Load overload taking IUILoader.
			return visitor.Load((IUILoader)this);
		}

		public Task PreLoad(IUIBuilderVisitor visitor)
		{
			return visitor.PreLoad((IUILoader)this);
		}
	}
}
