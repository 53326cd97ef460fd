using System;

/// <summary>
/// The start: reads commands from standard input, one a line, until quit or the end of input.
/// </summary>
public static class Program {

	public static void Main(){
		Session session = new Session(Console.Out);
		string line;
		while ((line = Console.ReadLine()) != null && session.Run(line)) {}
	}
}
