/*
 * Holds the fixed keys and names of the variable service and builds VariableInfo records for its
 * built-in system variables. SystemTags yields five server variables with ids 1 to 5 and four
 * client variables with ids -1 to -4. Tunnel state variables are built on demand with id 0. Every
 * record goes through GetSystemTag, which sets Type to System, stores the inner configuration as
 * JSON, and puts a resource key rather than display text into Description.
 */
using System.Text.Json;
using TALDAREN.Framework.Variable.VariableConfig;

namespace TALDAREN.Framework.Variable
{
    public static class VariableConsts
    {
        /// <summary>
        /// 变量服务键
        /// </summary>
        public const string VariableServiceKey = "var";

        /// <summary>
        /// 变量服务隧道类型标记，子通道
        /// </summary>
        public const string SubTunnelTypeTag = "SUB";

          /// <summary>
        ///  服务端、客户端系统变量  
        /// </summary>
        public const string ServerDateSystemVariableName = "System_Date";
        /// <summary>
        /// Each of these names also forms its own description key through
        /// GetSystemVariableDescriptionLanguageKey.
        /// </summary>
        public const string ServerTimeSystemVariableName = "System_Time";
        public const string ServerDateTimeSystemVariableName = "System_DateTime";
        public const string ServerShiftSystemVariableName = "System_Shift";
        public const string ServerShiftDateSystemVariableName = "System_ShiftDate";

        /// <summary>
        /// Used here only to form the shared description key for tunnel state variables, not their
        /// names.
        /// </summary>
        public const string ServerTunnelStateSystemVariableNamePrefix = "State";

        /// <summary>
        /// 客户端系统变量
        /// </summary>
        public const string ClientLoginUserSystemVariableName = "Client_LoginUser";
        public const string ClientLoginUserRoleSystemVariableName = "Client_LoginUserRole";
        public const string ClientTypeSystemVariableName = "Client_Type";
        public const string ClientIPSystemVariableName = "Client_IP";

        /// <summary>
        /// Builds a new array of new VariableInfo objects on every read, so a caller may change the
        /// result without affecting later reads.
        /// </summary>
        public static VariableInfo[] SystemTags { get
            {

                var infos = new VariableInfo[]{
                    // 服务端、客户端
                    GetServerSystemTag(1,ServerDateSystemVariableName, VariableDataType.Date),
                    GetServerSystemTag(2,ServerTimeSystemVariableName, VariableDataType.Time),
                    GetServerSystemTag(3,ServerDateTimeSystemVariableName, VariableDataType.DateTime),
                    GetServerSystemTag(4,ServerShiftSystemVariableName, VariableDataType.String),
                    GetServerSystemTag(5,ServerShiftDateSystemVariableName, VariableDataType.Date),
                    // 客户端
                    GetClientSystemTag(-1,ClientLoginUserSystemVariableName, VariableDataType.String),
                    GetClientSystemTag(-2,ClientLoginUserRoleSystemVariableName, VariableDataType.String),
                    GetClientSystemTag(-3,ClientTypeSystemVariableName, VariableDataType.String),
                    GetClientSystemTag(-4,ClientIPSystemVariableName, VariableDataType.String),
                };

               
                return infos;
            } 
        }

        /// <summary>
        /// 获取通道状态变量
        /// </summary>
        /// <param name="tunnelName"></param>
        /// <returns></returns> 
        public static VariableInfo GetTunnelStateSystemTag(string tunnelName)
        {
             // The name uses the State_ prefix written inline. The description key comes from the
             // prefix alone, so every tunnel shares "Variable:SysVarDesc:State".
             return GetSystemTag(0,  $"State_{tunnelName}", VariableDataType.Bool,
                     GetTunnelStateSystemVariableDescriptionLanguageKey(),
                     VariableScopeType.Server,
                     ReadWriteMode.Read);
        }
        /// <summary>
        /// 获取隧道通道状态系统变量名
        /// </summary>
        /// <param name="tunnelName"></param>
        /// <returns></returns>
        public static string[] GetTunnelStateSystemTagNames(string tunnelName)
        {
            // Returns both accepted spellings; for tunnel A these are "State_A" and "A_State".
            // Only the first matches the name GetTunnelStateSystemTag builds.
            return new[] { $"State_{tunnelName}", $"{tunnelName}_State" };
        }
        /// <summary>
        /// 系统变量描述资源信息  变量名称:资源Key  // 模板名|资源Key
        /// 服务端 Variable:SysVarDesc:
        /// 客户端 Studio:VariableService:SysVarDesc:
        /// </summary>
        /// <param name="descKey"></param>
        /// <returns></returns>
        public static string GetSystemVariableDescriptionLanguageKey(string descKey)
        {
            // System_Date gives "Variable:SysVarDesc:System_Date".
            return $"Variable:SysVarDesc:{descKey}";
        }
        /// <summary>
        /// 获取隧道通道状态系统变量描述资源信息
        /// </summary>
        /// <returns></returns>
        public static string GetTunnelStateSystemVariableDescriptionLanguageKey()
        {
            return GetSystemVariableDescriptionLanguageKey(ServerTunnelStateSystemVariableNamePrefix);
        }

        /// <summary>
        /// Server scope; the description key is derived from the name, and access is read-only.
        /// </summary>
        static VariableInfo GetServerSystemTag(int id,string name, VariableDataType dataType)
        {
            return GetSystemTag(id, name, dataType,
                GetSystemVariableDescriptionLanguageKey(name),
                VariableScopeType.Server,
                ReadWriteMode.Read);
        }
        /// <summary>
        /// Same as the server helper, but with Client scope.
        /// </summary>
        static VariableInfo GetClientSystemTag(int id,string name, VariableDataType dataType)
        {
            return GetSystemTag(id,name, dataType, 
                GetSystemVariableDescriptionLanguageKey(name), 
                VariableScopeType.Client,
                ReadWriteMode.Read);
        }
        public static VariableInfo GetSystemTag(int id,string name,VariableDataType dataType, 
            string desc,
            VariableScopeType scopeType,
            ReadWriteMode readWriteMode )
        {
            // Config is produced by serializing an InnerVariableConfig with the shared camelCase
            // options and reading the text back as a JsonElement, so GetConfig can later read it
            // with the same options. Scope is stored both in Config and on the record. The options
            // object is a shared public field, and System.Text.Json does not allow it to change
            // after first use.
            return new VariableInfo
            {
                Id=id,
                Name = name,
                Type = VariableType.System,
                DataType = dataType,
                Config = JsonSerializer.Deserialize<JsonElement>(
                     JsonSerializer.Serialize(new InnerVariableConfig
                     { 
                         ScopeType = scopeType, 
                         InitType = InitValueType.None,
                         ReadWriteMode = readWriteMode
                     }, VariableConfigSerializerOptions)),
                ScopeType = scopeType,
                Description = desc,
            };
        }
        /// <summary>
        /// 变量配置序列化配置
        /// </summary>
        public static JsonSerializerOptions VariableConfigSerializerOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase
        };
    }
}
