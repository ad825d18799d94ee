/*
 * Holds one CncType string for a tunnel configuration, empty by default.
 */
using System.Text.Json;

namespace TALDAREN.Framework.Variable.TunnelConfig
{
    public class IOSubCncTunnelConfig
    {
        public string CncType { get; set; } = string.Empty;
    }
}
