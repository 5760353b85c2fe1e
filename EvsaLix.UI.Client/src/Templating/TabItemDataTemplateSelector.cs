using System;
using System.Windows;
using EvsaLix.UI.Ribbon;
using EvsaLix.UI.Ribbon.Backstage;
using EvsaLix.UI.Templates;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Templating;

/// <summary>
/// Selects a DataTemplate for a TabItem.
/// 1. It first uses the master group tab item template for an <see cref="IGroupedTabItem"/>.
/// 2. It then uses the master tab item template for an <see cref="IContentTabItem"/>.
/// 3. It then looks for a [<see cref="TabItemTemplateKey"></see>] DataTemplate that corresponds to the item's type.
/// 4. After that it looks to see if there are any derived types and continues (in this order)
///   a. Looking for a [<see cref="TabItemTemplateKey"></see>] DataTemplate that corresponds to a derived item's type.
///   b. Looking for an implicit DataTemplate where the DataType is the derived item's type.
/// 5. If none of those are found, it uses a fall back template.
/// </summary>
public sealed class TabItemDataTemplateSelector: TemplateKeyDataTemplateSelector
   {
   private const string MISSING_TAB_ITEM_TEMPLATE_NAME = "MissingTabItemTemplate";
   private const string GROUP_TAB_ITEM_TEMPLATE = "GroupTabItemTemplate";
   private const string TAB_ITEM_TEMPLATE = "TabItemTemplate";

   /// <summary>
   /// Gets or sets the resource key.
   /// </summary>
   /// <value>The resource key.</value>
   public TabItemTemplateKeys ResourceKey { get; set; }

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
      // Handle [TabItemTemplateKey, DataTemplate]
      DataTemplate tab = item as DataTemplate;
      // A DataTemplate passed as the item is returned unchanged, which lets a binding supply the
      // template directly.
      if(tab != null )
         {
         return tab;
         }
      }

      // Give preference to grouped and content tab items
      if( item is IGroupedTabItem )
         {
         // Use the master group tab item template
         return GetMasterTemplate(GROUP_TAB_ITEM_TEMPLATE);
         }
      // IGroupedTabItem is checked first. An item that implements both interfaces gets the group
      // template.
      if( item is IContentTabItem )
         {
         // Use the master tab item template
         return GetMasterTemplate(TAB_ITEM_TEMPLATE);
         }


      // Only items that are not grouped or content tab items reach the keyed lookup. Those two
      // interfaces always use the master templates, even if a keyed template exists.
      IDataTemplateProvider resourceProvider = GetScopedHelper( container, item );

      // Handle data template of type [TabItemTemplateKey, <item type>]
      DataTemplate foundTemplate = TryFindTemplateWithKey( resourceProvider, BuildKey( item.GetType() ) );
      // The base-type search runs only when FindDerivedTemplates is set. Otherwise only the exact
      // runtime type is matched.
      if( foundTemplate == null && FindDerivedTemplates )
         {
         // Next look at derived class [TabItemTemplateKey, <base item type>]
         foundTemplate = FindTemplateForDerivedTypes( item, resourceProvider, BuildKey );
         }

      // DefaultTemplate takes priority over the missing-template fallback, so setting it hides the
      // missing-template marker.
      return foundTemplate ?? DefaultTemplate ?? GetFallbackTemplate( item, MISSING_TAB_ITEM_TEMPLATE_NAME );
      }

   /// <summary>
   /// The same ResourceKey is combined with each type tried, so templates are matched by both zone
   /// and type.
   /// </summary>
   private TabItemTemplateKey BuildKey( Type keyType )
      {
      return new TabItemTemplateKey( keyType, ResourceKey );
      }

   /// <summary>
   /// Gets the master UI template.
   /// </summary>
   /// <returns>UITemplate.</returns>
   protected override UITemplate GetMasterUITemplate()
      {
      return ClientUITemplates.Tab;
      }
   }
