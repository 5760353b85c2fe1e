/*
 * Extension methods on the application enum that read per-application path settings and map each
 * value to a short prefix. Both path lookups go through a private helper that uses the enum
 * member's name as the settings folder and asks the registry accessor for a named string. A
 * non-null string is wrapped in a path type; null yields null. ToPrefix throws for any value
 * outside its six listed members.
 */
using System;
using AppTypes = EvsaLix.Application.ApplicationTypes;
using EvsaLix.Configuration;

namespace EvsaLix.Composition;

public static class ApplicationTypesExtensions
{
    private const string EXECUTABLE_PATH_VALUE_NAME = "ExecutablePath";
    private const string ROOT_VALUE_NAME = "Root";

    public static System.IO.FilePath? GetApplicationExecutablePath(this AppTypes application)
    {
        var executable = application.GetAppSpecificValue<string>( EXECUTABLE_PATH_VALUE_NAME );

        if( executable is not null )
        {
            return new System.IO.FilePath( executable );
        }

        return null;
    }

    public static System.IO.DirectoryPath? GetApplicationRoot(this AppTypes application)
    {
        var root = application.GetAppSpecificValue<string>( ROOT_VALUE_NAME );

        if( root is not null )
        {
            return new System.IO.DirectoryPath( root );
        }

        return null;
    }

    private static T GetAppSpecificValue<T>(this AppTypes application, string valueName, T? defaultValue = default)
    {
        // Enum ToString gives the member name, so AppTypes.Manager reads its values from the
        // setting path created from "Manager".
        var appFolderName = application.ToString();

        // The caller's default is passed straight through to the accessor; both public callers
        // omit it, so for string it is null.
        return FenreriaRegistryAccessor.GetSetting( 
            SettingPath.Create( appFolderName ), 
            valueName, 
            defaultValue 
        );
    }

    public static string ToPrefix(this AppTypes application)
    {
        // The discard arm throws ArgumentOutOfRangeException, so a new enum member needs its own
        // arm here.
        return application switch
        {
            AppTypes.AppUpdate   => "BGS",
            AppTypes.BeamUpdater => "BGP",
            AppTypes.Manager     => "BM",
            AppTypes.Workflow    => "BW",
            AppTypes.Monitor2    => "M2",
            AppTypes.Beam2Plan   => "NX",

            _ => throw new ArgumentOutOfRangeException(nameof(application), application, message: null)
        };
    }
}
