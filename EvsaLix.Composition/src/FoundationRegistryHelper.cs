/*
 * Reads five string settings under one registry key through FenreriaRegistryAccessor.GetSetting
 * and wraps each one in a DirectoryPath or a FilePath. The five getters are independent: each
 * makes its own GetSetting call with a null fallback, they share no mutable state, and they can be
 * called in any order.
 */
namespace EvsaLix.Composition;

/// <summary>
/// Each getter reads one value under EvsaLixRegistryKeyPath and wraps it in a path type; a
/// missing value yields null rather than an exception.
/// </summary>
public static class FoundationRegistryHelper
{
    /// <summary>
    /// These names are the values looked up under EvsaLixRegistryKeyPath, so renaming one changes
    /// which registry value its getter reads.
    /// </summary>
    private const string ROOT_REGISTRY_VALUE_NAME = "Root";
    private const string FOUNDATION_ROOT_VALUE_NAME = "FoundationRoot";
    private const string SERVICES_ROOT_VALUE_NAME = "ServicesRoot";
    private const string BROKER_EXECUTABLE_PATH_VALUE_NAME = "BrokerExecutablePath";
    private const string CONTAINER_EXECUTABLE_PATH_VALUE_NAME = "ContainerExecutablePath";

    public static DirectoryPath? GetEvsaLixRoot()
    {
        // Null is passed as the fallback argument, and a null result is returned unwrapped, so
        // callers must handle a null path.
        string? rootValue = FenreriaRegistryAccessor.GetSetting<string>(
            FenreriaRegistryAccessor.EvsaLixRegistryKeyPath,
            ROOT_REGISTRY_VALUE_NAME,
            null);

        // Only null is filtered out, so an empty string still passes this check and becomes a
        // DirectoryPath.
        if (rootValue is not null) {
            return new DirectoryPath(rootValue);
        }

        return null;
    }

    public static DirectoryPath? GetFoundationRoot()
    {
        string? rootValue = FenreriaRegistryAccessor.GetSetting<string>(
            FenreriaRegistryAccessor.EvsaLixRegistryKeyPath,
            FOUNDATION_ROOT_VALUE_NAME,
            null);

        if (rootValue is not null) {
            return new DirectoryPath(rootValue);
        }
        return null;
    }
    
    public static DirectoryPath? GetServicesRoot()
    {
        string? rootValue = FenreriaRegistryAccessor.GetSetting<string>(
            FenreriaRegistryAccessor.EvsaLixRegistryKeyPath,
            SERVICES_ROOT_VALUE_NAME,
            null);

        if (rootValue is not null) {
            return new DirectoryPath(rootValue);
        }
        return null;
    }

    /// <summary>
    /// The executable getters follow the same pattern but wrap the value in a FilePath instead of a
    /// DirectoryPath.
    /// </summary>
    public static FilePath? GetBrokerExecutablePath()
    {
        string? rootValue = FenreriaRegistryAccessor.GetSetting<string>(
            FenreriaRegistryAccessor.EvsaLixRegistryKeyPath,
            BROKER_EXECUTABLE_PATH_VALUE_NAME,
            null);

        if (rootValue is not null) {
            return new FilePath(rootValue);
        }
        return null;
    }

    public static FilePath? GetContainerExecutablePath()
    {
        string? rootValue = FenreriaRegistryAccessor.GetSetting<string>(
            FenreriaRegistryAccessor.EvsaLixRegistryKeyPath,
            CONTAINER_EXECUTABLE_PATH_VALUE_NAME,
            null);

        if (rootValue is not null) {
            return new FilePath(rootValue);
        }
        return null;
    }
}
