/*
 * Provides the Groups UITemplate, which ViewGroupTemplateSelector returns as its master template.
 */
using System;

namespace EvsaLix.UI.Templating;

public static class ClientMasterTemplates
   {
   /// <summary>
   /// Built once, when the class first initializes, from this assembly's Styles/Groups.xaml.
   /// </summary>
   public static UITemplate Groups { get; } = UITemplate.FromUri( new Uri( "pack://application:,,,/EvsaLix.UI.Client;component/Styles/Groups.xaml", UriKind.Absolute ) );
   }
