/*
 * Returns a double translation value for the model named by the given string.
 */
namespace M2.Interfaces.DataSource
{
    public interface IZCamValue
    {
        double Translation(string model);
    }
}
