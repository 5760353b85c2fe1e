namespace EvsaLix.UI.Templating;

/// <summary>
/// A DataTemplate key typically used in Stepper DataTemplates.  It allows you to attach a <see cref="StepperDataTemplateKeys"/> to a DataTemplate.
/// </summary>
public class StepperDataTemplateKey: TemplateKeyBase<StepperDataTemplateKeys>
   {
   /// <summary>
   /// Initializes a new instance of the <see cref="StepperDataTemplateKey" /> class.
   /// </summary>
   /// <param name="key">The key.</param>
   /// <param name="resourceKey"></param>
   public StepperDataTemplateKey( object key, StepperDataTemplateKeys resourceKey ) : base( key, resourceKey )
      {
      }
   }
