using EvsaLix.UI.UserInput;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Linq;
using EvsaLix.Extensions;

namespace EvsaLix.UI.Views;

/// <summary>
/// Helper class that'll allow you to provide an implementation of a custom ribbon category
/// that won't touch the UI until it needs to be created.
/// </summary>
/// <remarks>
/// The basic idea to use this is that you add a property of this type in your ribbon loader
/// type, which you will instantiate with the name of the category.
/// 
/// When you are ready, you call the <see cref="BuildWith(IRibbonUIBuilder, Func{IRibbonCategoryBuilder, Task})"/>
/// to register the builder for the category. If the category has already been built, the builder is applied immediately.
/// 
/// Since multiple builders could be provided, the last step is to call <see cref="BuildCategory()"/> at the point where 
/// the category should be built.
/// </remarks>
public class LazyRibbonCategory
{
	/// <summary>
	/// Used to hold the name of the category that is to be built.
	/// </summary>
	private readonly string _categoryName;

	/// <summary>
	/// Used to indicate whether the category has been built
	/// </summary>
	private bool _loaded;

	/// <summary>
	/// Builders registered before the category is built wait here. The list is emptied once
	/// BuildCategory has run, so each pairing is applied at most once through it.
	/// </summary>
	private readonly List<CategoryBuilderPairing> _builders = new();
	/// <summary>
	/// Guards _builders and _loaded, and is held for the whole build, so BuildWith and a disposal
	/// both wait until every queued builder has finished.
	/// </summary>
	private readonly SemaphoreSlim _buildersLock = new(1, 1);

	/// <summary>
	/// Creates a lazy category with the given name.
	/// </summary>
	/// <param name="categoryName">The name of the category that is to be built.</param>
	public LazyRibbonCategory(string categoryName)
	{
		_categoryName = categoryName;
	}

	private class CategoryBuilderPairing
	{
		public CategoryBuilderPairing(IRibbonUIBuilder ribbonUIBuilder, Func<IRibbonCategoryBuilder, Task> categoryBuilder)
		{
			RibbonUIBuilder = ribbonUIBuilder;
			CategoryBuilder = categoryBuilder;
		}

		public IRibbonUIBuilder RibbonUIBuilder { get; }
		public Func<IRibbonCategoryBuilder, Task> CategoryBuilder { get; }
	}

	/// <summary>
	/// Builds the category with all registered builders, showing a wait cursor and a progress notification meanwhile.
	/// </summary>
	/// <param name="builder">The builder used to create the input provider for the progress notification.</param>
	protected async Task Load(IRibbonUIBuilder builder)
	{
		try
		{
			await UserInterfaceTask.OnMain.InvokeAsync(
				() =>
				{
					var waitCursor = Cursors.Wait;
					// Cursor changes must run on the main UI thread, because the work that follows
					// may continue on a pool thread after ConfigureAwait(false).
					Mouse.OverrideCursor = waitCursor;
					return waitCursor;
				}
			).ConfigureAwait(false);

			var provider = builder.CreateInputProvider();
			using (var progressNotifier = provider.MainDialogHost.NewProgressUpdater())
			{
				progressNotifier.ProgressMessage = SPResource.LoadingInterface;
				progressNotifier.Indeterminate = true;
				progressNotifier.Show();
				await BuildCategory().ConfigureAwait(false);
			}
		}
		finally
		{
			// This runs in finally, so the wait cursor is cleared even when a builder throws.
			await UserInterfaceTask.OnMain.InvokeAsync(
				() =>
				{
					Mouse.OverrideCursor = null;
					return default(Cursor);
				}
			).ConfigureAwait(false);
		}
	}

	/// <summary>
	/// Registers a builder for this category. If the category has already been built, the builder is applied immediately.
	/// </summary>
	/// <param name="ribbonUIBuilder">The <see cref="IRibbonUIBuilder"/> to use for the builder.</param>
	/// <param name="categoryBuilder">The builder that can be used to build the category.</param>
	/// <returns>A disposable that removes the registered builder if the category has not been built yet.</returns>
	public async Task<IAsyncDisposable> BuildWith(IRibbonUIBuilder ribbonUIBuilder, Func<IRibbonCategoryBuilder, Task> categoryBuilder)
	{
		var loadNow = false;
		var pairing = new CategoryBuilderPairing(ribbonUIBuilder, categoryBuilder);
		// The flag check and the Add share one lock, so a builder cannot be queued after
		// BuildCategory has cleared the list and then never run.
		using (await _buildersLock.WaitAsyncAsDisposable().ConfigureAwait(false))
		{
			if (_loaded)
			{
				loadNow = true;
			}
			else
			{
				_builders.Add(pairing);
			}
		}

		if (loadNow)
		{
			// This runs outside the lock, because BuildCategory(pairing) runs the caller's builder
			// and that builder could call back into this object.
			await BuildCategory(pairing).ConfigureAwait(false);
			// A builder applied immediately cannot be removed, so the returned disposable does
			// nothing.
			return AsyncDisposable.Empty;
		}

		return AsyncDisposable.Create(
			async () =>
			{
				using (await _buildersLock.WaitAsyncAsDisposable().ConfigureAwait(false))
				{
					// Once the category is built the list is empty and disposing has no effect.
					// Disposing twice is harmless.
					if (_builders.Contains(pairing))
					{
						_builders.Remove(pairing);
					}
				}
			});


	}

	/// <summary>
	/// Builds the category with every registered builder and marks the category as loaded.
	/// </summary>
	/// <remarks>
	/// You need to use this to actually build the category.
	/// </remarks>
	protected async Task BuildCategory()
	{
		using (await _buildersLock.WaitAsyncAsDisposable().ConfigureAwait(false))
		{
			foreach (var buildPairing in _builders)
			{
				await BuildCategory(buildPairing).ConfigureAwait(false);
			}

			// The flag is set only after every builder has succeeded. If one throws, the rest stay
			// queued and _loaded stays false.
			_loaded = true;
			_builders.Clear();
		}
	}


	private async Task BuildCategory(CategoryBuilderPairing builderPairing)
	{
		await builderPairing.RibbonUIBuilder.BuildCustomCategory(_categoryName, async cb =>
		{
			// PrepareCategory runs only when this call creates the category, and always before the
			// registered builder fills it.
			await cb.IfCreated(cbt => PrepareCategory(builderPairing.RibbonUIBuilder, cbt)).ConfigureAwait(false);
			await builderPairing.CategoryBuilder(cb).ConfigureAwait(false);
		}).ConfigureAwait(false);
	}

	/// <summary>
	/// Called when the category is created, before the registered builder populates it.
	/// </summary>
	/// <param name="createdBuilder">The builder for this category.</param>
	/// <param name="uiBuilder">The UI builder this category belongs to</param>
	/// <returns>A task that completes when the preparation is done.</returns>
	protected virtual Task PrepareCategory(IRibbonUIBuilder uiBuilder, IRibbonCategoryBuilder createdBuilder)
	{
		return Task.CompletedTask;
	}
}
