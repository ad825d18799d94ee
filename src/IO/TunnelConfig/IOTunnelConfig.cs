using System;
using System.Collections.Generic;
using System.Text.Json;

namespace TALDAREN.Framework.Variable.TunnelConfig
{
    /// <summary>
    /// 反序列化后的通道配置类
    /// </summary>
    public class IOTunnelConfig
    {
        /// <summary>
        /// 协议类型：如Modbus RTU
        /// </summary>
        public string Protocol { get; set; } = String.Empty;
        /// <summary>
        /// 供应商
        /// </summary>
        public string Suppiler { get; set; } = String.Empty;
        /// <summary>
        /// 型号
        /// </summary>
        public string Model { get; set; } = String.Empty;
        /// <summary>
        /// 参数名及其值
        /// </summary>
        public Dictionary<string, string> Parameters { get; set; } = new Dictionary<string, string>();
    }

}
