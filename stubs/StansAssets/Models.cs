// Stand-in for Stan's Assets (SA.Common.Models): the result that the plugins hand to their callbacks.
namespace SA.Common.Models
{
    public class Result
    {
        public Result(bool succeeded) { IsSucceeded = succeeded; }

        public bool IsSucceeded { get; private set; }
    }
}
