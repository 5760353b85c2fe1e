using System;

namespace EvsaLix.UI.Templating;

/// <summary>
/// A DataTemplate key typically used in BackStage DataTemplates.  It allows you to attach a <see cref="BackstageTemplateKeys"/>
/// to distinguish which BackStageItem in the Backstage a DataTemplate is specific to.
/// </summary>
public class BackstageTemplateKey: TemplateKeyBase<BackstageTemplateKeys>
   {
   /// <summary>
   /// Initializes a new instance of the <see cref="BackstageTemplateKey" /> class.
   /// </summary>
   /// <param name="type">The key as a <see cref="Type" />.</param>
   /// <param name="resourceKey"></param>
   public BackstageTemplateKey(Type type, BackstageTemplateKeys resourceKey ) : base(type, resourceKey )
      {
      }
   }
