namespace EvsaLix.UI.Templating;

/// <summary>
/// A DataTemplate key typically used in Lightbox DataTemplates.  It allows you to attach a <see cref="LightboxDataTemplateKeys"/> to a DataTemplate.
/// </summary>
public class LightboxDataTemplateKey : TemplateKeyBase<LightboxDataTemplateKeys>
   {
   /// <summary>
   /// Initializes a new instance of the <see cref="LightboxDataTemplateKey" /> class.
   /// </summary>
   /// <param name="key">The key.</param>
   /// <param name="resourceKey"></param>
   public LightboxDataTemplateKey( object key, LightboxDataTemplateKeys resourceKey ) : base( key, resourceKey )
      {
      }
   }
