/// <summary>
/// Holds an error code and message; toString joins them as "code/message".
/// </summary>
public class ServiceError
{
    public string code;
    public string message;

    public ServiceError()
    {
    }

    public ServiceError(string code, string message)
    {
        this.code = code;
        this.message = message;
    }

    public string toString()
    {
        return code + "/" + message;
    }
}
