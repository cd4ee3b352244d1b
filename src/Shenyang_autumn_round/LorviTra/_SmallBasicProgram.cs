/*
 * Declares the shared static fields every routine reads and writes, and starts the program through
 * _Main.
 */
using Microsoft.SmallBasic.Library;

sealed partial class _SmallBasicProgram
{
	private static Primitive k;
	private static Primitive gray;
	private static Primitive v;
	private static Primitive black;
	private static Primitive u;
	private static Primitive i;
	private static Primitive a;
	private static Primitive f;

	private static void Main()
	{
		_Main();
	}
}
