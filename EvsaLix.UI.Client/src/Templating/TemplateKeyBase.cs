using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;

namespace EvsaLix.UI.Templating;

/// <summary>
/// Resource key of a DataTemplate for a data type in one template zone (the enum value), e.g.
/// x:Key="{templating:RibbonTemplateKey {x:Type vm:MyViewModel}, RibbonItemTemplate}". Two keys are
/// equal when they are of the same key class and have the same data type and zone.
/// </summary>
public abstract class TemplateKeyBase<T>: ResourceKey, IEquatable<TemplateKeyBase<T>>
   {
   protected TemplateKeyBase( object dataType, T resourceKey )
      {
      DataType = dataType;
      Key = resourceKey;
      }

   /// <summary>
   /// Gets the data type the template is for.
   /// </summary>
   public object DataType { get; }

   /// <summary>
   /// Gets the template zone.
   /// </summary>
   public T Key { get; }

   public override Assembly Assembly => (DataType as Type)?.Assembly;

   public bool Equals( TemplateKeyBase<T> other )
      {
      return other != null &&
             other.GetType() == GetType() &&
             Equals( DataType, other.DataType ) &&
             EqualityComparer<T>.Default.Equals( Key, other.Key );
      }

   public override bool Equals( object obj ) => Equals( obj as TemplateKeyBase<T> );

   public override int GetHashCode()
      {
      return ( ( DataType?.GetHashCode() ?? 0 ) * 397 ) ^ EqualityComparer<T>.Default.GetHashCode( Key );
      }

   public override string ToString() => $"{GetType().Name}({DataType}, {Key})";
   }
