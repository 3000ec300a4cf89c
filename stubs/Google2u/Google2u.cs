// Stand-in for the Google2u spreadsheet plugin: the interfaces that its generated string table implements.
namespace Google2u
{
    public interface IGoogle2uDB { }

    public interface IGoogle2uRow { }
}
