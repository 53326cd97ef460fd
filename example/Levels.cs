using UnityEngine;

/// <summary>
/// Builds in code each scene the scripts load, with the objects, names, tags, layers and field
/// values a Unity scene or prefab would hold. Art, sounds and shaders are blank named placeholders.
/// </summary>
public static class Levels {

	public static void Register(){
		Engine.Scenes["MainMenu"] = MainMenu;
		Engine.Scenes["Gameover"] = Gameover;
		Engine.Scenes["Ending"] = Ending;
		for (int n = 0; n < 4; n++){
			int level = n;
			Engine.Scenes["level" + n] = () => Level(level);
		}
	}

	static void MainMenu(){
		new GameObject("DataObject").AddComponent<Data>();
		MakeCamera();
		GuiMainMenu menu = new GameObject("menu").AddComponent<GuiMainMenu>();
		menu.logoTexture = Tex("logo", 400, 150);
		menu.bgTexture = Tex("background");
		menu.buttonTexture = Tex("button");
		menu.sfxButton = Clip("button");
		menu.bgm = Clip("menu music");
	}

	static void Gameover(){
		MakeCamera();
		GUIGameOver menu = new GameObject("gameover").AddComponent<GUIGameOver>();
		menu.logoTexture = Tex("logo", 400, 150);
		menu.bgTexture = Tex("background");
		menu.buttonTexture = Tex("button");
		menu.sfxButton = Clip("button");
		menu.bgm = Clip("gameover music");
	}

	static void Ending(){
		MakeCamera();
		GUIEnding menu = new GameObject("ending").AddComponent<GUIEnding>();
		menu.logoTexture = Tex("logo", 400, 150);
		menu.bgTexture = Tex("background");
		menu.buttonTexture = Tex("button");
		menu.sfxButton = Clip("button");
	}

	/// <summary>
	/// One layout for every level: the hero near the items, a wall, a door, an enemy generator, and
	/// two exits, one within this level and one to the next.
	/// </summary>
	static void Level(int n){
		GameObject ground = Make("ground", 50, 50);
		ground.layer = 9;
		Box(ground, 100, 1, 100).center = new Vector3(0, -0.5f, 0);

		GameObject cam = MakeCamera();
		cam.transform.position = new Vector3(10, 20, 0);
		IsometricCamera iso = cam.AddComponent<IsometricCamera>();
		cam.AddComponent<BigMessage>();
		cam.AddComponent<Gui>().nameBar = Tex("name bar", 200, 81);
		GuiLifeBar lifeBar = cam.AddComponent<GuiLifeBar>();
		lifeBar.lifeBar = Tex("life bar", 200, 20);
		lifeBar.fullLifeBar = Tex("full life bar", 200, 20);

		GameObject player = Make("player", 10, 10);
		iso.target = player;
		Player hero = player.AddComponent<Player>();
		hero.name = "Hero";
		hero.cursorTexture = Tex("cursor");
		hero.cursorTextureAttack = Tex("attack cursor");
		hero.sfxAttack = Clip("bow");
		hero.sfxOpenDoor = Clip("door opens");
		hero.sfxNoKeys = Clip("no keys");
		Health health = player.AddComponent<Health>();
		health.damageParticles = Template("blood");
		health.sfxHit = Clip("hero hit");
		health.sfxDeath = Clip("hero death");
		GuiStatus status = player.AddComponent<GuiStatus>();
		status.key = Tex("key icon", 32, 32);
		status.coins = Tex("coins icon", 32, 32);
		player.AddComponent<FlashingColor>();
		player.AddComponent<Light>();
		player.AddComponent<AudioSource>().clip = Clip("footsteps");
		Animate(player, "idle", "walk", "run", "attack", "charge", "resist", "die");
		player.AddComponent<MeshRenderer>();
		Box(player, 1, 3, 1);

		GameObject arrow = Template("arrow");
		arrow.AddComponent<Bullet>().hitParticles = Template("hit sparks");
		arrow.AddComponent<Light>();
		Box(arrow, 0.5f, 0.5f, 0.5f).isTrigger = true;
		arrow.AddComponent<ConstantForce>().relativeForce = new Vector3(0, 0, 30);
		hero.attackProjectile = arrow;

		Make("pcursor", 10, 10).AddComponent<Projector>();
		Make("StartPoint0", 10, 10);
		Make("StartPoint1", 40, 40);

		GameObject wall = Make("wall", 10, 20);
		wall.tag = "scenario";
		Box(wall, 10, 3, 1);

		MakeItem("Key", Item.ItemType.Key, 12, 10);
		MakeItem("Gold", Item.ItemType.Gold, 20, 10);
		MakeItem("Chest", Item.ItemType.Chest, 24, 10);
		MakeItem("Life", Item.ItemType.Life, 28, 10);

		GameObject door = Make("door", 30, 30);
		door.tag = "scenario";
		Thing doorThing = door.AddComponent<Thing>();
		doorThing.type = Thing.ThingType.Door;
		doorThing.name = "Door";
		MakeSelectable(door);
		Box(door, 2, 3, 2);

		GameObject enemy = Template("enemy");
		Enemy e = enemy.AddComponent<Enemy>();
		e.name = "Skeleton";
		e.type = Thing.ThingType.Enemy;
		e.movementSpeed = 2;
		Health eh = enemy.AddComponent<Health>();
		eh.life = 100;
		eh.deathParticles = Template("bones");
		eh.damageParticles = Template("blood");
		eh.sfxHit = Clip("enemy hit");
		eh.sfxDeath = Clip("enemy death");
		RandomItemGen drops = enemy.AddComponent<RandomItemGen>();
		drops.item1 = MakeItem("Gold", Item.ItemType.Gold, 0, 0);
		drops.item2 = MakeItem("Life", Item.ItemType.Life, 0, 0);
		drops.item3 = MakeItem("Key", Item.ItemType.Key, 0, 0);
		drops.item1.SetActive(false);
		drops.item2.SetActive(false);
		drops.item3.SetActive(false);
		enemy.AddComponent<FlashingColor>();
		MakeSelectable(enemy);
		Animate(enemy, "idle", "walk", "attack", "die");
		Box(enemy, 2, 3, 2);

		EnemyGen gen = Make("generator", 60, 60).AddComponent<EnemyGen>();
		gen.generationTime = 10;
		gen.maxCreatures = 2;
		gen.generationDirection = EnemyGen.Direction.Down;
		gen.generatedEnemy = enemy;

		MakeExit(n, 1, 50, 10);
		MakeExit(n + 1, 0, 90, 90);
	}

	static GameObject MakeCamera(){
		GameObject cam = new GameObject("Camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<FadeOut>().fadeTexture = Tex("black");
		return cam;
	}

	static GameObject MakeItem(string name, Item.ItemType type, float x, float z){
		GameObject g = Make(name, x, z);
		Thing thing = g.AddComponent<Thing>();
		thing.type = Thing.ThingType.Item;
		thing.name = name;
		Item item = g.AddComponent<Item>();
		item.type = type;
		item.sfxGold = Clip("coins");
		item.sfxCure = Clip("cure");
		MakeSelectable(g);
		Box(g, 1, 1, 1);
		return g;
	}

	// Exits lie on the ground's layer, so a click on one walks the hero onto it.
	static void MakeExit(int level, int door, float x, float z){
		GameObject g = Make("exit to level " + level + " door " + door, x, z);
		g.layer = 9;
		Exit exit = g.AddComponent<Exit>();
		exit.goToLevel = level;
		exit.goToDoor = door;
		exit.sfxNextLevel = Clip("next level");
		Box(g, 2, 1, 2).isTrigger = true;
	}

	static void MakeSelectable(GameObject g){
		Selectable s = g.AddComponent<Selectable>();
		s.selectionShader = new Shader { name = "selection" };
		s.cursorTexture = Tex("cursor");
		s.cursorTextureAttack = Tex("attack cursor");
		s.cursorTextureAction1 = Tex("action cursor 1");
		s.cursorTextureAction2 = Tex("action cursor 2");
		g.AddComponent<MeshRenderer>().bounds.size = new Vector3(1, 1, 1);
	}

	static void Animate(GameObject g, params string[] clips){
		Animation a = g.AddComponent<Animation>();
		foreach (string clip in clips) a.AddClip(clip);
	}

	// A box standing on the object's position.
	static Collider Box(GameObject g, float width, float height, float depth){
		Collider c = g.AddComponent<Collider>();
		c.size = new Vector3(width, height, depth);
		c.center = new Vector3(0, height / 2, 0);
		return c;
	}

	static GameObject Make(string name, float x, float z){
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, 0, z);
		return g;
	}

	// A prefab: kept out of the scene until instantiated.
	static GameObject Template(string name){
		GameObject g = new GameObject(name);
		g.SetActive(false);
		return g;
	}

	static Texture2D Tex(string name, int width = 64, int height = 64){
		return new Texture2D(width, height) { name = name };
	}

	static AudioClip Clip(string name){
		return new AudioClip { name = name };
	}
}
