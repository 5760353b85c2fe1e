using System;
using HDF.PInvoke;

namespace EvsaLix.Configuration.HDF5;

/// <summary>
/// Represents an error at some level of the HDF5 error stack.
/// </summary>
[Serializable]
public sealed class HDF5Error
{
    /// <summary>
    /// Copies the fields out of the native struct so the error remains valid after the HDF5 stack
    /// is cleared.
    /// </summary>
    public HDF5Error(H5E.error_t error, HDF5Error? innerError)
    {
        InnerError = innerError;
        ClassId = error.cls_id;
        MajorNumber = error.maj_num;
        MinorNumber = error.min_num;
        // Only the file name is kept, with no directory.
        FileName = System.IO.Path.GetFileName(error.file_name);
        FunctionName = error.func_name;
        Line = error.line;
        Description = error.desc;
    }

    /// <summary>
    /// Gets a message describing the error
    /// </summary>
    public string Description { get; }

    /// <summary>
    /// Gets an inner error, if any
    /// </summary>
    public HDF5Error? InnerError { get; }

    /// <summary>
    /// Gets the name of the failed function
    /// </summary>
    public string FunctionName { get; }

    /// <summary>
    /// Gets the name of the failed file
    /// </summary>
    public string FileName { get; }

    /// <summary>
    /// Gets the HDF5 minor error number
    /// </summary>
    public long MinorNumber { get; }

    /// <summary>
    /// Gets the HDF5 major error number
    /// </summary>
    public long MajorNumber { get; }

    /// <summary>
    /// Gets the file line number where the error was triggered
    /// </summary>
    public uint Line { get; }

    /// <summary>
    /// Gets an identifier to classify the error, per the HDF docs
    /// </summary>
    public long ClassId { get; }


    /// <summary>
    /// Gets an message describing the expanded error stack, starting with the
    /// deepest HDF5 error.
    /// </summary>
    public string Trace =>
        $"File {FileName}, line {Line}, in {FunctionName}{Environment.NewLine}\t{Description}{Environment.NewLine}{InnerError?.Trace}";
}
