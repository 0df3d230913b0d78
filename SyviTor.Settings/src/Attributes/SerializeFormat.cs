/*
 * Lists how a setting value is encoded for storage and decoded on reading.
 */
namespace SyviTor.Settings.Attributes
{
    public enum SerializeFormat
    {
        SimpleString,
        XMLString,
        BinaryData,
        BinaryBase64String
    }
}
