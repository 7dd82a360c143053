using System;
using System.Text.Json;
using MasterPackager.Logging;
using TelemetryService;

namespace MasterPackager.Suite.Telemetry
{
    /// <summary>
    /// Sends the suite's events to the telemetry service. A failed send is logged and never stops
    /// the job that sent it.
    /// </summary>
    public class TelemetryProvider
    {
        public void SendEvent(LaunchEvent launchEvent)
        {
            try
            {
                TelemetryServiceClient.Send(JsonSerializer.Serialize(launchEvent));
            }
            catch (Exception e)
            {
                Logger.Error($"Failed to send telemetry: {e.Message}");
            }
        }
    }
}
