namespace EvsaLix.UI.Templating;

/// <summary>
/// A DataTemplate key typically used in Wizard DataTemplates.  It allows you to attach a <see cref="WizardDataTemplateKeys"/> to a DataTemplate.
/// </summary>
public class WizardDataTemplateKey: TemplateKeyBase<WizardDataTemplateKeys>
   {
   /// <summary>
   /// Initializes a new instance of the <see cref="WizardDataTemplateKey" /> class.
   /// </summary>
   /// <param name="key">The key.</param>
   /// <param name="resourceKey"></param>
   public WizardDataTemplateKey( object key, WizardDataTemplateKeys resourceKey ) : base( key, resourceKey )
      {
      }
   }
