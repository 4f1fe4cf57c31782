// The host's part: what Unity does for the first scene. Filled in by the start issue.
public static class Program
{
    public static int Main(string[] args)
    {
        return 0;
    }
}
