using System;
using System.Windows;
using System.Windows.Controls;

namespace EvsaLix.UI.Templating;

/// <summary>
/// Base of the selectors that find DataTemplates by template key. A keyed template is looked up
/// first in the item's own template scope (IScopeTemplated), then in the container's UITemplate
/// location, then in the resources in reach of the container; failing that, the implicit
/// DataTemplate of the key's data type is looked up the same way. Master and fallback templates
/// come from the selector's master UITemplate.
/// </summary>
public abstract class TemplateKeyDataTemplateSelector: DataTemplateSelector
   {
   /// <summary>
   /// Gets the master UI template.
   /// </summary>
   /// <returns>UITemplate.</returns>
   protected abstract UITemplate GetMasterUITemplate();

   /// <summary>
   /// Gets the template provider in scope of the container for the item.
   /// </summary>
   protected IDataTemplateProvider GetScopedHelper( DependencyObject container, object item )
      {
      return new ScopedDataTemplateProvider( ( item as IScopeTemplated )?.UITemplate,
                                             container == null ? null : UITemplate.GetLocation( container ),
                                             container as FrameworkElement );
      }

   /// <summary>
   /// Looks up the keyed template, then the implicit template of the key's data type; null when
   /// neither is found.
   /// </summary>
   protected DataTemplate TryFindTemplateWithKey<T>( IDataTemplateProvider provider, TemplateKeyBase<T> key )
      {
      if( provider == null || key == null )
         {
         return null;
         }

      return provider.GetDataTemplate( key ) ??
             ( key.DataType == null ? null : provider.GetDataTemplate( new DataTemplateKey( key.DataType ) ) );
      }

   /// <summary>
   /// Tries the base classes of the item's type in turn, nearest first, up to but not including
   /// object, each as TryFindTemplateWithKey does.
   /// </summary>
   protected DataTemplate FindTemplateForDerivedTypes<T>( object item, IDataTemplateProvider provider, Func<Type, TemplateKeyBase<T>> buildKey )
      {
      for( Type type = item?.GetType().BaseType; type != null && type != typeof( object ); type = type.BaseType )
         {
         DataTemplate template = TryFindTemplateWithKey( provider, buildKey( type ) );
         if( template != null )
            {
            return template;
            }
         }

      return null;
      }

   /// <summary>
   /// Gets the master template with the given resource key.
   /// </summary>
   protected DataTemplate GetMasterTemplate( string key ) => GetMasterUITemplate()?.GetDataTemplate( key );

   /// <summary>
   /// Gets the master template for the given data type.
   /// </summary>
   protected DataTemplate GetMasterTemplate( Type dataType ) => GetMasterUITemplate()?.GetDataTemplate( new DataTemplateKey( dataType ) );

   /// <summary>
   /// Gets the master template shown when no template is found for the item.
   /// </summary>
   protected DataTemplate GetFallbackTemplate( object item, string key ) => GetMasterTemplate( key );

   private sealed class ScopedDataTemplateProvider: IDataTemplateProvider
      {
      private readonly IDataTemplateProvider _itemScope;
      private readonly IDataTemplateProvider _location;
      private readonly FrameworkElement _element;

      public ScopedDataTemplateProvider( IDataTemplateProvider itemScope, IDataTemplateProvider location, FrameworkElement element )
         {
         _itemScope = itemScope;
         _location = location;
         _element = element;
         }

      public DataTemplate GetDataTemplate( object key )
         {
         return _itemScope?.GetDataTemplate( key ) ??
                _location?.GetDataTemplate( key ) ??
                _element?.TryFindResource( key ) as DataTemplate;
         }
      }
   }
