using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Plays the engine's part: starts at MainMenu and runs the typed commands as frames of the
/// stand-in, printing what happens to output.
/// </summary>
public class Session {

	public Session(TextWriter output){
		Engine.Out = output;
		Levels.Register();
		Engine.Start("MainMenu");
		Engine.Frame();
	}

	/// <summary>
	/// Runs one command line; false once the game has quit.
	/// </summary>
	public bool Run(string line){
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.Length == 0 ? "" : words[0]){
		case "":
			break;
		case "click":
			Input.mousePosition = new Vector3(Number(words, 1), Number(words, 2), 0);
			Engine.Click = true;
			Engine.Frame();
			break;
		case "hover":
			Input.mousePosition = new Vector3(Number(words, 1), Number(words, 2), 0);
			Engine.Frame();
			break;
		case "scroll":
			Engine.Wheel = Number(words, 1);
			Engine.Frame();
			break;
		case "wait":
			for (int i = (int)Math.Round(Number(words, 1) / Time.deltaTime); i > 0 && !Engine.Quitted; i--)
				Engine.Frame();
			break;
		case "show":
			Show();
			break;
		case "quit":
			return false;
		default:
			Engine.Out.WriteLine("commands: click X Y, hover X Y, scroll D, wait S, show, quit");
			break;
		}
		return !Engine.Quitted;
	}

	static float Number(string[] words, int i){
		return i < words.Length ? float.Parse(words[i], CultureInfo.InvariantCulture) : 0;
	}

	/// <summary>
	/// The scene, the cursor, what OnGUI drew in the last frame and every object in the scene.
	/// </summary>
	void Show(){
		TextWriter o = Engine.Out;
		o.WriteLine("scene " + Engine.Scene + ", cursor " + Engine.Cursor);
		foreach (string drawn in Engine.Drawn) o.WriteLine("  " + drawn);
		foreach (GameObject g in Engine.Objects){
			string line = "  " + g.name + " " + g.transform.position;
			Health health = g.GetComponent<Health>();
			Player hero = g.GetComponent<Player>();
			Animation anim = g.GetComponent<Animation>();
			Renderer look = g.renderer;
			Camera cam = g.GetComponent<Camera>();
			if (health != null) line += " life " + health.life;
			if (hero != null) line += " gold " + hero.gold + " keys " + hero.keys;
			if (anim != null && anim.playing != null) line += " playing " + anim.playing;
			if (g.GetComponent<Light>() != null) line += g.GetComponent<Light>().enabled ? " light on" : " light off";
			if (g.GetComponent<Projector>() != null) line += g.GetComponent<Projector>().enabled ? " shown" : " hidden";
			if (look != null && look.material.shader != null) line += " shader " + look.material.shader.name;
			if (look != null && !look.material.color.Equals(Color.white)) line += " color " + look.material.color;
			if (cam != null) line += " field of view " + cam.fieldOfView.ToString("0.#", CultureInfo.InvariantCulture);
			o.WriteLine(line);
		}
	}
}
