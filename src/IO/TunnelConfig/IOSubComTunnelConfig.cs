/*
 * Holds one Address string for a tunnel configuration, empty by default.
 */
using System.Text.Json;

namespace TALDAREN.Framework.Variable.TunnelConfig
{
    public class IOSubComTunnelConfig
    {
        public string Address { get; set; } = string.Empty;
    }
}
