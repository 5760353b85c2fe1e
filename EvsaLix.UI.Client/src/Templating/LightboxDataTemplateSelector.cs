using System.Windows;
using EvsaLix.UI.Templates;
using EvsaLix.UI.Wizard;

namespace EvsaLix.UI.Templating;

/// <summary>
/// Selects a DataTemplate for a Lightbox.
/// 1. It first looks for a <see cref="LightboxDataTemplateKey"></see> DataTemplate that corresponds to the item's type.
/// 2. It then looks for an implicit DataTemplate where the DataType is the item's type.
/// 3. If none of those are found, it uses a fall back template.
/// </summary>
public class LightboxDataTemplateSelector: TemplateKeyDataTemplateSelector
   {
   /// <summary>
   /// This is the resource key of the fallback template used when no keyed template matches.
   /// </summary>
   private const string MISSING_LIGHTBOX_TEMPLATE_KEY = "MissingLightboxTemplate";

   /// <summary>
   /// Gets or sets the template zone.
   /// </summary>
   /// <value>The template zone.</value>
   public LightboxDataTemplateKeys TemplateKey { get; set; }

   /// <summary>
   /// Selects the <see cref="DataTemplate"/> for the specified item.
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

      // Every IWizardViewModel shares one key built on the interface type. This lets a single
      // Lightbox template serve all wizards, whatever their concrete class.
      LightboxDataTemplateKey key = item is IWizardViewModel
                                         ? new LightboxDataTemplateKey( typeof( IWizardViewModel ), TemplateKey )
                                         : new LightboxDataTemplateKey( item.GetType(), TemplateKey );

      IDataTemplateProvider resourceProvider = GetScopedHelper( container, item );

      // If no keyed template is found, the fallback template is used, so this returns null only
      // when item is null.
      return TryFindTemplateWithKey( resourceProvider, key ) ??
             GetFallbackTemplate( item, MISSING_LIGHTBOX_TEMPLATE_KEY );
      }

   /// <summary>
   /// Gets the master UI template.
   /// </summary>
   /// <returns>UITemplate.</returns>
   protected override UITemplate GetMasterUITemplate()
      {
      return ClientUITemplates.Lightbox;
      }
   }
