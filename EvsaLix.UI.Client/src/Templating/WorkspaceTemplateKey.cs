namespace EvsaLix.UI.Templating;

/// <summary>
/// A DataTemplate key typically used in Workspace DataTemplates.  It allows you to attach a <see cref="WorkspaceTemplateKeys"/>
/// to distinguish which workspace a DataTemplate is specific to.
/// </summary>
public class WorkspaceTemplateKey: TemplateKeyBase<WorkspaceTemplateKeys>
   {
   /// <summary>
   /// Initializes a new instance of the <see cref="WorkspaceTemplateKey" /> class.
   /// </summary>
   /// <param name="key">The key.</param>
   /// <param name="resourceKey"></param>
   public WorkspaceTemplateKey(object key, WorkspaceTemplateKeys resourceKey ) : base(key, resourceKey )
      {
      }
   }
