namespace SelneRa
{
    /// <summary>
    /// The backend's answer to a web request, {code, message, data}: 200 is success, 508 a request the backend
    /// holds nothing for, any other code an error; data is read from the answer's JSON by the request itself.
    /// </summary>
    public class CGWebResponse
    {
        public int code;
        public string message;

        public override string ToString()
        {
            return code + " : " + message;
        }
    }
}
