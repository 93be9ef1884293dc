/*
 * Eight DFU phases, from Connecting through Uploading to Completed or Aborted.
 */
namespace Valvadex.Core.Services.Nordic
{
    public enum NordicDfuState
    {
        Connecting, Starting, EnbalingDfu, Uploading, Validating, Disconnecting, Completed, Aborted
    }
}
