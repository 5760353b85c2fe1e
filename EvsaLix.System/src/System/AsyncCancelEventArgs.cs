namespace System;

/// <summary>Class AsyncCancelEventArgs.</summary>
/// <seealso cref="System.AsyncEventArgs" />
public class AsyncCancelEventArgs : AsyncEventArgs
{
#region Properties

  /// <summary>Gets or sets a value indicating whether [cancel operation].</summary>
  /// <value><c>true</c> if [cancel operation]; otherwise, <c>false</c>.</value>
  public Boolean Cancel { get; set; }

#endregion Properties
}
