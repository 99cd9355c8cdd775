// Stand-in for the publisher's HTTP request type (TeltaNix.Http.WWWRequest): only the name that WWWResponse uses.
namespace TeltaNix.Http
{
    public class WWWRequest { }
}
