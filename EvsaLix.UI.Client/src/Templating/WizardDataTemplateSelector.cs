using System.Windows;
using EvsaLix.UI.Templates;

namespace EvsaLix.UI.Templating;

/// <summary>
/// Selects a DataTemplate for a Wizard.
/// 1. It first looks for a <see cref="WizardDataTemplateKey"></see> DataTemplate that corresponds to the item's type.
/// 2. It then looks for an implicit DataTemplate where the DataType is the item's type.
/// 3. If none of those are found, it uses a fall back template.
/// </summary>
public sealed class WizardDataTemplateSelector: TemplateKeyDataTemplateSelector
   {
   /// <summary>
   /// This is the resource key of the fallback template used when no keyed template matches.
   /// </summary>
   private const string MISSING_WIZARD_TEMPLATE_KEY = "MissingWizardTemplate";

   /// <summary>
   /// Gets or sets the template zone.
   /// </summary>
   /// <value>The template zone.</value>
   public WizardDataTemplateKeys TemplateKey { get; set; }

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

      // Unlike the Lightbox and Stepper selectors, wizards here are keyed by their concrete
      // runtime type, so each wizard class needs its own template.
      WizardDataTemplateKey key = new WizardDataTemplateKey( item.GetType(), TemplateKey );

      IDataTemplateProvider resourceProvider = GetScopedHelper( container, item );

      // If no keyed template is found, the fallback template is used, so this returns null only
      // when item is null.
      return TryFindTemplateWithKey( resourceProvider, key ) ??
             GetFallbackTemplate( item, MISSING_WIZARD_TEMPLATE_KEY );
      }

   /// <summary>
   /// Gets the master UI template.
   /// </summary>
   /// <returns>UITemplate.</returns>
   protected override UITemplate GetMasterUITemplate()
      {
      return ClientUITemplates.Wizard;
      }
   }
