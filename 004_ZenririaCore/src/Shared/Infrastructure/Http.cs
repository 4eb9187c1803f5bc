// The maker's Shared HTTP, SAL and content-service types that App registers (the Shared library isn't in the
// first commit). PLACEHOLDERS: the planner API and content-service clients are written in issues 13-15.
namespace Shared.Core.Http.Handler
{
    public interface IHttpHandler
    {
    }
}

namespace Shared.Infrastructure.Http.Http.Handler
{
    using Shared.Core.Http.Handler;

    public class HttpHandler : IHttpHandler
    {
    }
}

namespace Shared.Infrastructure.Http.Http
{
    public class HttpService
    {
    }
}

namespace Shared.CS.SAL.Interface
{
    public interface IGraphQLClient
    {
    }

    public interface ILocationSAL
    {
    }
}

namespace Shared.CS.SAL
{
    using Shared.CS.SAL.Interface;

    public class GraphQLClient : IGraphQLClient
    {
    }
}

namespace Shared.SAL.Account
{
    public class AccountSAL
    {
    }
}
