using System;

namespace EvsaLix.UI.Templating;

/// <summary>
/// A DataTemplate key typically used in Ribbon DataTemplates.  It allows you to attach a <see cref="RibbonTemplateKeys"/>
/// to distinguish which Ribbon Pane a DataTemplate is specific to.
/// </summary>
public class RibbonTemplateKey: TemplateKeyBase<RibbonTemplateKeys>
   {
   /// <summary>
   /// Initializes a new instance of the <see cref="RibbonTemplateKey" /> class.
   /// </summary>
   /// <param name="type">The type.</param>
   /// <param name="resourceKey"></param>
   public RibbonTemplateKey(Type type, RibbonTemplateKeys resourceKey ) : base(type, resourceKey )
      {
      }
   }
