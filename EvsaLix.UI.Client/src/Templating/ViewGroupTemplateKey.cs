using System;

namespace EvsaLix.UI.Templating;

/// <summary>
/// A DataTemplate key typically used in ViewGroup DataTemplates.  It allows you to attach a <see cref="ViewGroupTemplate"/>
/// to distinguish which ViewGroup a DataTemplate is specific to.
/// </summary>
public class ViewGroupTemplateKey: TemplateKeyBase<ViewGroupTemplate>
   {
   /// <summary>
   /// Initializes a new instance of the <see cref="ViewGroupTemplateKey" /> class.
   /// </summary>
   /// <param name="type">The key as a <see cref="Type" />.</param>
   /// <param name="resourceKey"></param>
   public ViewGroupTemplateKey(Type type, ViewGroupTemplate resourceKey) : base(type, resourceKey )
      {
      }
   }
