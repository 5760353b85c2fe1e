using System.Windows;
using EvsaLix.UI.Docking;
using EvsaLix.UI.Templates;

namespace EvsaLix.UI.Templating;

/// <summary>
/// Selects a DataTemplate for a Workspace.
/// 1. It first looks for a <see cref="WorkspaceTemplateKey"></see> DataTemplate that corresponds to the WorkspaceViewModel's type.
/// 2. It then looks for an implicit DataTemplate where the DataType is the ViewModel's type.
/// 3. If none of those are found, it uses the default template or a fall back template.
/// </summary>
public class WorkspaceDataTemplateSelector: TemplateKeyDataTemplateSelector
   {
   private const string MISSING_TEMPLATE_KEY = "MissingWorkspaceTemplate";

   /// <summary>
   /// Gets or sets the template zone.
   /// </summary>
   /// <value>The template zone.</value>
   public WorkspaceTemplateKeys TemplateKey { get; set; }

   /// <summary>
   /// Gets or sets the default template.  Used as a last resort fallback.
   /// </summary>
   /// <value>The default template.</value>
   public DataTemplate DefaultTemplate { get; set; }

   /// <summary>
   /// Selects the most relevant <see cref="DataTemplate"/>.
   /// </summary>
   /// <param name="item">The item.</param>
   /// <param name="container">The container.</param>
   /// <returns>DataTemplate.</returns>
   public override DataTemplate SelectTemplate( object item, DependencyObject container )
      {
      // The provider is resolved before the null check, so GetScopedHelper can receive a null
      // item.
      IDataTemplateProvider resourceProvider = GetScopedHelper( container, item );

      // The DataContext can be the WorkspaceViewModel with its content set to the ViewModel.
      // In that case the content's type is used to find the DataTemplate.
      IWorkspace workspace = item as IWorkspace;
      // A workspace with content is templated by its content's type. If Content is null, the
      // workspace itself is templated by its own type below.
      if( workspace?.Content != null )
         {
         return TryFindTemplateWithKey( resourceProvider, BuildKey( workspace.Content.GetType() ) ) ??
                DefaultTemplate ?? GetFallbackTemplate( workspace.Content, MISSING_TEMPLATE_KEY );
         }

      // This null check comes after the workspace branch. That is safe there because `as` and `?.`
      // on a null item go on to this check.
      if( item == null )
         {
         return null;
         }

      // DefaultTemplate takes priority over the missing-workspace fallback template.
      return TryFindTemplateWithKey( resourceProvider, BuildKey( item.GetType() ) ) ??
             DefaultTemplate ?? GetFallbackTemplate( item, MISSING_TEMPLATE_KEY );
      }

   private WorkspaceTemplateKey BuildKey( System.Type itemType )
      {
      return new WorkspaceTemplateKey( itemType, TemplateKey );
      }

   /// <summary>
   /// Gets the master UI template.
   /// </summary>
   /// <returns>UITemplate.</returns>
   protected override UITemplate GetMasterUITemplate()
      {
      return ClientUITemplates.Workspace;
      }
   }
