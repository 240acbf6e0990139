/*
 * Wraps DataContractJsonSerializer to turn JSON text into an object of a given type and to turn an
 * object back into JSON text. TryDeserialize calls Deserialize and reports any failure as false
 * instead of throwing.
 */
using System.Text;
using System.Runtime.Serialization.Json;
using System.IO;

namespace BriveTra
{
    /// <summary>
    /// Json序列化/反序列号
    /// </summary>
    public class Json2
    {
        #region 反序列化

        /// <summary>
        /// 反序列化 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="jsonContent"></param>
        /// <returns></returns>
        public static object Deserialize<T>(string jsonContent)
        {
            // The text is encoded as UTF-16 bytes so the serializer can read it from an in-memory
            // stream.
            var content = Encoding.Unicode.GetBytes(jsonContent);
            using (MemoryStream stream = new MemoryStream(content))
            {
                var jsonSer = new DataContractJsonSerializer(typeof(T));
                return jsonSer.ReadObject(stream);
            }
        }

        /// <summary>
        /// 尝试反序列化为泛型类型
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="jsonContent"></param>
        /// <param name="customTarget"></param>
        /// <returns></returns>
        public static bool TryDeserialize<T>(string jsonContent, out T customTarget)
        {
            bool success = false;
            customTarget = default(T);
            try
            {
                var result = Deserialize<T>(jsonContent);
                // A null result counts as failure, so customTarget stays default(T) and false is
                // returned; an exception from parsing or from the cast is swallowed the same way.
                if (result != null)
                {
                    customTarget = (T)result;
                    success = true;
                }
            }
            catch { }
            return success;
        }

        #endregion

        #region 序列化

        /// <summary>
        /// 序列化
        /// </summary>
        /// <param name="objInstance"></param>
        /// <returns></returns>
        public static string Serializer(object objInstance)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // The contract comes from the runtime type, not the declared one, so a derived
                // instance serializes its own members; a null argument throws here.
                var jsonSer = new DataContractJsonSerializer(objInstance.GetType());
                jsonSer.WriteObject(stream, objInstance);
                // WriteObject leaves the position at the end; without rewinding, ReadToEnd would
                // return an empty string.
                stream.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(stream))
                {
                    return sr.ReadToEnd();
                }
            }
        }
        #endregion
    }
}
