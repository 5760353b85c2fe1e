/*
 * Names the connection states that IBSQConnector.Status reports, from NOT_CONNECTED to
 * CAMERA_TABLE.
 */
namespace M2.Interfaces.DataSource
{
    public enum BSQConnectorStatus
    {
        NOT_CONNECTED,
        DISCONNECTING,
        SEARCHING,
        CONNECTING,
        CAMERA_ONLY,
        CAMERA_TABLE
    }
}
