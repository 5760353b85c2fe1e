/*
 * Wraps one serial port for a line-based command protocol. The constructor opens the port right
 * away. SendData frames a command as "$" plus the text plus a carriage return, writes it, and
 * reads exactly one reply line while holding a lock, so concurrent callers cannot interleave a
 * request with another caller's response. A reply starting with "*" counts as success and is
 * returned with the marker stripped; "?" marks a controller error, and anything else is rejected.
 * Disconnect drops the port object and Connect recreates it.
 */
using System;
using System.IO.Ports;
using EvsaLix.Diagnostics;

namespace M2.Table.Mivelin
{
    public class MivelinPort
    {
        private SerialPort _serialPort;
        private IAppLogger _logger;
        public string Name { get; private set; }

        /// <summary>
        /// Serializes SendData so that each write is paired with its own reply line.
        /// </summary>
        private object _comLock = new object();

        /// <summary>
        /// Because the port is opened here, a missing or busy port makes construction throw,
        /// whereas Connect reports the same problem as false.
        /// </summary>
        public MivelinPort(string comName, IAppLogger logger = null)
        {
            this.Name = comName;
            this._logger = logger;
            _serialPort = new SerialPort(comName);
            _serialPort.Open();
        }

        /// <summary>
        /// Recreates the port object if Disconnect dropped it. If the port is already open, comName
        /// is ignored and true is returned.
        /// </summary>
        public bool Connect(string comName)
        {
            try
            {
                if (_serialPort == null)
                {
                    _serialPort = new SerialPort(comName);
                }
                if (!_serialPort.IsOpen)
                {
                    _serialPort.PortName = comName;
                    _serialPort.Open();
                }
            }
            catch (Exception ex)
            {
                _logger?.Error($"Failed to connect to {comName}: {ex.Message}");

                return false;
            }
            return true;
        }

        public bool Disconnect()
        {
            try
            {
                if (_serialPort.IsOpen)
                {
                    _serialPort.Close();
                }
            }
            catch (Exception)
            {
                return false;
            }
            // After a successful disconnect the port object is dropped, so Flush and SendData
            // will throw on this instance until Connect is called again.
            _serialPort = null;
            return true;
        }

        public bool IsConnected
        {
            get { return _serialPort != null && _serialPort.IsOpen; }
        }

        public void Flush()
        {
            _serialPort.BaseStream.Flush();
        }

        public void SetReadTimeout(int timeout_val)
        {
            _serialPort.ReadTimeout = timeout_val;
        }
        
        public bool SendData(string data, out string response)
        {
            lock (_comLock)
            {
                // Discarding leftover input first keeps a stale, unread reply from being taken as
                // the answer to this command.
                _serialPort.DiscardInBuffer(); // clear buffer first.

                // For example, " VR 33 " becomes "$VR 33\r". WriteLine then also appends the
                // port's NewLine. cmdText trims the trailing "\r" so that log lines stay on one
                // line.
                string fullData = "$" + data.Trim() + "\r";
                string cmdText = fullData.Trim();

                _serialPort.WriteLine(fullData);

                // Flush the stream.
                _serialPort.BaseStream.Flush();

                // ReadLine blocks for at most the timeout set through SetReadTimeout. A timeout is
                // logged and gives false with a null response.
                try
                {
                    // read from buffer to see if anything there
                    response = _serialPort.ReadLine();
                }
                catch (TimeoutException ex)
                {
                    _logger?.Error($"BeamSquared controller cmd={cmdText}: error={ex.Message}  exception={ex.GetType().Name}");
                    response = null;
                    return false;
                }

                // error
                if (response.StartsWith("?"))
                {
                    // For example, the reply "?bad" is logged as error=bad.
                    var responseText = response.Substring(1).Trim();
                    _logger?.Error($"BeamSquared controller cmd={cmdText}: error={responseText}");
                    response = null;
                    return false;
                }

                // bad response
                if (!response.StartsWith("*"))
                {
                    _logger?.Error($"BeamSquared controller cmd={cmdText}: error=Invalid Response:{response}");
                    response = null;
                    return false;
                }

                // good response
                response = response.Substring(1).Trim();
                _logger?.Information($"BeamSquared controller cmd={cmdText}: rsp={response}");

                return true;
            }
        }
    }
}
