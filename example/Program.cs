// The start: does what Unity's scene loading does for the title and main scenes.
static class Program
{
    static void Main() { }
}
