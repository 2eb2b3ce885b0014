using System.Text;

namespace Quest.DataCompare.PL
{
    /// <summary>Collects the text of a synchronization script; binary values are written as hex digits.</summary>
    public class ScriptKeeper
    {
        private readonly StringBuilder text = new StringBuilder();

        public void Write(string value)
        {
            text.Append(value);
        }

        public void Write(byte[] value)
        {
            foreach (byte b in value)
                text.Append(b.ToString("X2"));
        }

        public void WriteLine(string value)
        {
            text.Append(value).Append(System.Environment.NewLine);
        }

        public override string ToString()
        {
            return text.ToString();
        }
    }
}
