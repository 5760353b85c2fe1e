using System.Windows;
using EvsaLix.UI.Ribbon;
using EvsaLix.UI.Ribbon.Backstage;

namespace EvsaLix.UI.Templating;

/// <summary>
/// Selects a DataTemplate for a View Group <see cref="ContentControl"/>.
/// 1. It first looks for a <see cref="ViewGroupTemplateKey"></see> DataTemplate that corresponds to the item's type.
/// 2. It then looks for an implicit DataTemplate where the DataType is the item's type.
/// 3. After that it looks to see if there are any derived types and continues (in this order)
///   a. Looking for a <see cref="ViewGroupTemplateKey"></see> DataTemplate that corresponds to a derived item's type.
///   b. Looking for an implicit DataTemplate where the DataType is the derived item's type.
/// 4. If none of those are found, it uses a fall back template.
/// </summary>
public sealed class ViewGroupTemplateSelector: TemplateKeyDataTemplateSelector
   {
   private const string MISSING_GROUP_TEMPLATE_NAME = "MissingGroupTemplate";

   /// <summary>
   /// Gets or sets the resource key.
   /// </summary>
   /// <value>The resource key.</value>
   public ViewGroupTemplate ResourceKey { get; set; }

   /// <summary>
   /// Gets or sets the default template.
   /// </summary>
   /// <value>The default template.</value>
   public DataTemplate DefaultTemplate { get; set; }

   /// <summary>
   /// Gets or sets whether to check for DataTemplates that apply to base classes.
   /// </summary>
   /// <value><c>true</c> if [find derived templates]; otherwise, <c>false</c>.</value>
   public bool FindDerivedTemplates { get; set; }

   /// <summary>
   /// Selects the most relevant <see cref="DataTemplate"/>.
   /// </summary>
   /// <param name="item">The item.</param>
   /// <param name="container">The container.</param>
   /// <returns>DataTemplate.</returns>
   public override DataTemplate SelectTemplate( object item, DependencyObject container )
      {
      if( item == null )
         {
         return null;
         }

      {
      // Handle [this, DataTemplate]
      DataTemplate template = item as DataTemplate;
      // A DataTemplate passed as the item is returned unchanged.
      if (template != null )
         {
         return template;
         }
      }

      // Use the content of ribbon items and view groups
      item = FindBestItemForTemplate( item );

      // The provider is scoped to the unwrapped content, not the original wrapper item.
      IDataTemplateProvider resourceProvider = GetScopedHelper( container, item );

      // Handle [this, <item type>]
      DataTemplate foundTemplate = TryFindTemplateWithKey( resourceProvider, BuildKey( item.GetType() ) );
      // The base-type search runs only when FindDerivedTemplates is set. Otherwise only the
      // content's exact runtime type is matched.
      if( foundTemplate == null && FindDerivedTemplates )
         {
         // Next look at derived class [this, <base item type>]
         foundTemplate = FindTemplateForDerivedTypes( item, resourceProvider, BuildKey );
         }

      // DefaultTemplate takes priority over the missing-group fallback template.
      return foundTemplate ?? DefaultTemplate ?? GetFallbackTemplate(item, MISSING_GROUP_TEMPLATE_NAME );
      }

   private ViewGroupTemplateKey BuildKey( System.Type keyType )
      {
      return new ViewGroupTemplateKey( keyType, ResourceKey );
      }

   /// <summary>
   /// A ribbon item's Content is chosen over a view group's Content. If neither interface applies
   /// or Content is null, the item itself is used.
   /// </summary>
   private static object FindBestItemForTemplate(object item)
      {
      // Try to find the most usable DataTemplate to use.
      object ribbonViewItem = (item as IRibbonItem)?.Content;
      if( ribbonViewItem != null )
         {
         return ribbonViewItem;
         }

      object viewGroup = (item as IViewGroup)?.Content;
      if( viewGroup != null )
         {
         return viewGroup;
         }

      return item;
      }

   /// <summary>
   /// Gets the master UI template.
   /// </summary>
   /// <returns>UITemplate.</returns>
   protected override UITemplate GetMasterUITemplate()
      {
      return ClientMasterTemplates.Groups;
      }
   }
