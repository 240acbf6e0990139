/*
 * Shows the BriveTra helpers in turn. It prints the phone's detail text, then turns a Person into
 * Json and prints that Json. It reads the Json back and prints the name and age only when
 * TryDeserialize reports success. If a first argument is given, it prints what requesting that URL
 * returns.
 */
using System;
using System.Runtime.Serialization;
using BriveTra;
using BriveTra.Net;

namespace BriveTra.Example
{
    /// <summary>
    /// 示例：手机信息、Json往返及Http请求
    /// </summary>
    public static class Program
    {
        [DataContract]
        public class Person
        {
            [DataMember] public string Name { get; set; }
            [DataMember] public int Age { get; set; }
        }

        public static void Main(string[] args)
        {
            Console.Write(PhoneInfo.GetDetailInfo());

            var json = Json2.Serializer(new Person { Name = "Brive", Age = 30 });
            Person person;
            Console.WriteLine(json);
            if (Json2.TryDeserialize<Person>(json, out person))
            {
                Console.WriteLine(person.Name + ", " + person.Age);
            }

            if (args.Length > 0)
            {
                Console.WriteLine(Http.RequestUrl(args[0]));
            }
        }
    }
}
