/*
 * Keys for the data source service interfaces, one for each interface such as IZCamValue and
 * IBSQConnector.
 */
namespace M2.Interfaces.DataSource
{
    public enum M2DataSourceInterfaces
    {
        ZCAM_VALUE,
        BSQ_CONNECTOR,
        CALIBRATION_VERIFIER,
        SIMULATOR_CALIBRATION
    }
}
