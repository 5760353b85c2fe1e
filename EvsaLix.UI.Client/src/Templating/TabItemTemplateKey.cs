using System;

namespace EvsaLix.UI.Templating;

/// <summary>
/// A DataTemplate key typically used in TabItem DataTemplates.  It allows you to attach a ribbon <see cref="TabItemTemplateKeys"/>
/// to distinguish which tab item a DataTemplate is specific to.
/// </summary>
public class TabItemTemplateKey: TemplateKeyBase<TabItemTemplateKeys>
   {
   /// <summary>
   /// Initializes a new instance of the <see cref="TabItemTemplateKey" /> class.
   /// </summary>
   /// <param name="key">The key as a <see cref="Type" /> or a <see cref="string" />.</param>
   /// <param name="resourceKey"></param>
   public TabItemTemplateKey(object key, TabItemTemplateKeys resourceKey) : base(key, resourceKey )
      {
      }
   }
