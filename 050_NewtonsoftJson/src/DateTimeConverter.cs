using Newtonsoft.Json.Converters;
using System;
using System.Globalization;

namespace Newtonsoft.Json
{
    public class DateTimeConverter : DateTimeConverterBase
    {
        public DateTimeConverter()
        {
            Format = null;
        }

        public DateTimeConverter(string format)
        {
            Format = format;
        }

        public string? Format { get; }

        public override bool CanWrite => true;

        public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }
            else if (reader.TokenType == JsonToken.Date)
            {
                // The reader has already parsed this token as a date, so its value is returned as
                // is.
                return reader.Value;
            }
            var value = reader.Value!.ToString();
            if (string.IsNullOrEmpty(value))
            {
                // An empty string reads as null, the same as JSON null.
                return null;
            }

            // A value in Format, as WriteJson writes it, is read with that format.
            if (!string.IsNullOrEmpty(Format)
                && DateTime.TryParseExact(value, Format, CultureInfo.CurrentCulture, DateTimeStyles.None, out var exact))
            {
                return exact;
            }

            // Other values go to DateTime.Parse, which uses the current culture, so reading dates in
            // other formats depends on the machine's settings.
            return DateTime.Parse(value);
        }

        public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
        {
            // "s" is the sortable pattern yyyy-MM-ddTHH:mm:ss, with no fractional seconds and no
            // offset.
            var fmt = string.IsNullOrEmpty(Format) ? "s" : Format;
            var t = (DateTime)value!;
            writer.WriteValue(t.ToString(fmt));
        }
    }
}
