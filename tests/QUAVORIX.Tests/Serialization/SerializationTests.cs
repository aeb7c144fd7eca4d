using System;
using System.Collections;
using System.Collections.Generic;
using QUAVORIX.Serialization;
using QUAVORIX.Serialization.JSONs;
using QUAVORIX.Serialization.XMLs;
using Serializator = QUAVORIX.Serialization.XMLs.Serializator;
using Xunit;

namespace QUAVORIX.Tests
{
    public class SerializationSample
    {
        public int ID;
        public string Description;
        public decimal Price;
        public DateTime Created;
        public List<string> Tags = new List<string>();
    }

    public class SerializationNullsSample
    {
        public string[] Names;
        public List<string> Notes = new List<string>();
        public Dictionary<string, string> Labels = new Dictionary<string, string>();
        public uint? Count;
        public ushort Port;
    }

    public class TillStateEntry
    {
        public int Number;
    }

    public class TillStateTableEntry : TillStateEntry
    {
        public string Note;
    }

    public class TillStateSample
    {
        public TillStateEntry Entry;
        public ArrayList Entries = new ArrayList();
    }

    public class SerializationTests
    {
        [Fact]
        public void XmlRoundTrip()
        {
            var sample = new SerializationSample { ID = 42, Description = "Caffè <b>&amp;</b>", Price = 2.5m, Created = new DateTime(2024, 1, 5, 10, 30, 15) };
            sample.Tags.Add("bar");

            string xml = Serializator.SerializeString(sample);
            Assert.Contains("a7ac7e18-7a81-4a04-ba57-30e60aa5f368", xml);

            DeserializationResult info;
            var back = Serializator.DeserializeString<SerializationSample>(xml, out info);
            Assert.Equal(DeserializationResult.OK, info);
            Assert.Equal(42, back.ID);
            Assert.Equal(sample.Description, back.Description);
            Assert.Equal(2.5m, back.Price);
            Assert.Equal(sample.Created, back.Created);
            Assert.Equal(new[] { "bar" }, back.Tags);

            var plain = sample.ToStringXML().FromStringXMLToObject<SerializationSample>();
            Assert.Equal(sample.Description, plain.Description);
        }

        [Fact]
        public void XmlRoundTripKeepsNullsAndZero()
        {
            var sample = new SerializationNullsSample { Names = new[] { null, "b" }, Count = 0, Port = 8080 };
            sample.Notes.Add(null);
            sample.Notes.Add("x");
            sample.Labels["k"] = null;
            sample.Labels["k2"] = "v";

            DeserializationResult info;
            var back = Serializator.DeserializeString<SerializationNullsSample>(Serializator.SerializeString(sample), out info);
            Assert.Equal(DeserializationResult.OK, info);
            Assert.Equal(new[] { null, "b" }, back.Names);
            Assert.Equal(new[] { null, "x" }, back.Notes);
            Assert.Equal(2, back.Labels.Count);
            Assert.Equal("v", back.Labels["k2"]);
            Assert.Equal(0u, back.Count);
            Assert.Equal((ushort)8080, back.Port);
        }

        [Fact]
        public void XmlRoundTripUnderThaiCulture()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("th-TH");
                var sample = new SerializationSample { ID = 1, Created = new DateTime(2024, 1, 5, 10, 30, 15) };

                DeserializationResult info;
                var back = Serializator.DeserializeString<SerializationSample>(Serializator.SerializeString(sample), out info);
                Assert.Equal(sample.Created, back.Created);

                var obj = new JsonObject();
                obj["when"] = sample.Created;
                Assert.Equal(sample.Created, JsonParser.Parse(obj.ToString()).GetDateTime("when"));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void SerializedExceptionComesBackAndOtherObjectsAreRefused()
        {
            var ex = new InvalidOperationException("outer", new ArgumentException("inner", "p"));
            ex.Data["till"] = 5;
            var back = Assert.IsType<InvalidOperationException>(ExceptionSerializer.DeserializeException(ExceptionSerializer.SerializeException(ex)));
            Assert.Equal("outer", back.Message);
            Assert.Equal("p", Assert.IsType<ArgumentException>(back.InnerException).ParamName);
            Assert.Equal(5, back.Data["till"]);

            using (var stream = new System.IO.MemoryStream())
            {
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, new List<string> { "no exception" });
                string other = Convert.ToBase64String(stream.ToArray());
                Assert.Throws<System.Runtime.Serialization.SerializationException>(() => ExceptionSerializer.DeserializeException(other));
            }
        }

        [Fact]
        public void XmlNamingAFrameworkClassIsRefusedAndFrameworkValuesStillComeBack()
        {
            DeserializationResult info;
            Assert.Null(Serializator.DeserializeString<object>("<System.Text.StringBuilder objectType=\"System.Text.StringBuilder\" />", out info));
            Assert.Equal(DeserializationResult.Failed, info);

            var back = Serializator.DeserializeString<List<Guid>>(Serializator.SerializeString(new List<Guid> { Guid.Empty }), out info);
            Assert.Equal(DeserializationResult.OK, info);
            Assert.Equal(new[] { Guid.Empty }, back);
        }

        [Fact]
        public void JsonRoundTrip()
        {
            var inner = new JsonObject();
            inner["ok"] = true;
            var obj = new JsonObject();
            obj["name"] = "say \"hi\"\n";
            obj["count"] = 3;
            obj["price"] = 12.75m;
            obj["when"] = new DateTime(2024, 1, 5, 10, 30, 0);
            obj["inner"] = inner;
            obj["list"] = new JsonArray { 1, "a" };
            obj["none"] = DBNull.Value;

            JsonObject back = JsonParser.Parse(obj.ToString());
            Assert.Equal("say \"hi\"\n", back.GetString("name"));
            Assert.Equal(3, back.GetInt("count"));
            Assert.Equal(12.75m, back.GetDecimal("price"));
            Assert.Equal(new DateTime(2024, 1, 5, 10, 30, 0), back.GetDateTime("when"));
            Assert.True(back.GetObject("inner").GetBool("ok"));
            Assert.Equal(new[] { "1", "a" }, back.GetStringArray("list"));
            Assert.Null(back.GetString("none"));

            var answer = new JsonSerializer();
            answer.WriteObjectPairs("result", "result", true, "data", new byte[] { 1, 2, 3 }, "ids", new List<int> { 4, 5 });
            JsonObject result = answer.Close().FromStringToJsonObject().GetObject("result");
            Assert.True(result.GetBool("result"));
            Assert.Equal(new byte[] { 1, 2, 3 }, result.GetBytes("data"));
            Assert.Equal(new[] { "4", "5" }, result.GetStringArray("ids"));
        }

        [Fact]
        public void FrontEndXmlRoundTripKeepsDerivedEntryAndSkipsNullItems()
        {
            // The till's own serializer (QUAVORIX.FrontEnd.DataClasses), as used for its state files.
            var sample = new TillStateSample { Entry = new TillStateTableEntry { Number = 7, Note = "table 12" } };
            sample.Entries.Add("first");
            sample.Entries.Add(null);
            sample.Entries.Add("last");

            string xml = global::QUAVORIX.Serialization.Serializator.SerializeString(sample);
            DeserializationResult info;
            var back = (TillStateSample)global::QUAVORIX.Serialization.Serializator.DeserializeString(xml, out info);

            var entry = Assert.IsType<TillStateTableEntry>(back.Entry);
            Assert.Equal(7, entry.Number);
            Assert.Equal("table 12", entry.Note);
            Assert.Equal(new object[] { "first", "last" }, back.Entries.ToArray());
        }

        [Fact]
        public void DataClassWithNullTextSerializesToXml()
        {
            var card = new QUAVORIX.Core.DataClasses.DbCreditCard { Code = 3, Description = null, CardNumberIdentifier = "45*" };

            string xml = card.SerializeToXml();

            Assert.Contains("<card_number_ident type=\"string\">45*</card_number_ident>", xml);
            Assert.DoesNotContain("<description", xml);
        }
    }
}
