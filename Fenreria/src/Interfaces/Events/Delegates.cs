/*
 * Callback shapes for events: with a sender, a bool, or nothing.
 */
namespace Fenreria.Interfaces.Events
{
    public delegate void Void_Object(object sender);

    public delegate void Void_Bool(bool value);

    public delegate void Void_Void();
}
