/*
 * Creates one shared game model on first access: guns, robots, levels, store, player, flags and
 * current gun. It is a plain class, not a component, so it stays alive across scene loads. The
 * constructor fills in built-in defaults in a fixed order. InitializePlayer runs before
 * InitializeLevels because every level then shares the player's item dictionary. Saved progress is
 * not loaded during construction; InitializeGame_FromPlayerPrefernces must be called to overwrite
 * the defaults. InitializeGuns is also public, and after it rebuilds the gun objects,
 * UpdateCurrentGun must be called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MainGame {
	
	[HideInInspector]
	private Dictionary<GunType,Gun> _gunsDictionary;
	private Dictionary<RobotType,Robot> _robotsDictionary;
	private Store _store;
	private Player _player;
	/// <summary>
	/// Stays null until SetCurrentGun is called, so CurrentGun returns null before that and
	/// UpdateCurrentGun throws.
	/// </summary>
	private Gun _currentGun;
	private Game _game;
	private Stats _stats;
	private Level _level;
	private Dictionary<int,Level> _levelsDictionary;
	
	
	private static MainGame _instance;

	public Dictionary<int,Level> LevelsDictionary{
		get {
			return _levelsDictionary;
		}
	}
	
	public Game Game {
		get {	return _game;}
		set {	_game = value;}
	}
	
	public Level Level {
		get {return _level; }
		set { _level = value;}
	}
	
	public Dictionary<RobotType, Robot> RobotsDictionary {
		get { return _robotsDictionary; }
		set { _robotsDictionary = value;}
	}
	
	public Dictionary<GunType,Gun> GunsDictionary {
		get {return _gunsDictionary; }
		set {_gunsDictionary = value; }
	}
	
	public Store Store {
		get {return _store; }
		set { _store = value;}
	}
	
	public Player Player {
		get {return _player; }
		set { _player = value;}
	}
	
	public Gun CurrentGun {
		get {	return _currentGun; }
	}

	/// <summary>
	/// Only Gun1, Gun2 and Gun3 exist, so any other GunType throws KeyNotFoundException.
	/// </summary>
	public void SetCurrentGun(GunType gunType) {
		_currentGun = _gunsDictionary[gunType];
		
	}

	/// <summary>
	/// Looks up the same gun type in the dictionary as it is now. This is needed after
	/// InitializeGuns replaces the dictionary, because the old reference still points to the
	/// discarded Gun with its stale IsLocked value.
	/// </summary>
	public void UpdateCurrentGun () {
		_currentGun = _gunsDictionary[_currentGun.Type];
	}
	
	public Stats Stats {
		get {return _stats; }
		set { _stats = value;}
	}
	
	/// <summary>
	/// The order matters: InitializeLevels copies _player.storeItems, so the player must exist
	/// first. _level is set twice; InitializeLevel replaces the empty Level made here.
	/// </summary>
	public MainGame() {
		_stats = new Stats();
		_level = new Level();
		InitializePlayer();
		InitializeGame ();
		InitializeLevels();
		InitializeRobots();
		InitializeGuns ();
		InitializeStore ();
		InitializeLevel();
	}
	
	private void InitializePlayer(){
		Dictionary<ItemType,StoreItem> _playerStoreItems = new Dictionary<ItemType,StoreItem>();
		// These counts of 5 are replaced by saved counts when InitializeGame_FromPlayerPrefernces
		// runs.
		_playerStoreItems.Add(ItemType.Airstrike,new StoreItem() { item = ItemType.Airstrike, count = 5, isEnabled = true});
		_playerStoreItems.Add(ItemType.HealthKit,new StoreItem() { item = ItemType.HealthKit, count = 5, isEnabled = true});
		
		// The global player starts with 20 health, but a round uses its level's own Player, whose
		// health is 50 to 150.
		_player = new Player(){ coins = 10, health = 20f, totalHealth = 20f, score = 0, storeItems = _playerStoreItems};
	}
	
	
	private void InitializeStore() {
		Dictionary<ItemType,StoreItem> _items = new Dictionary<ItemType,StoreItem>();
		// The store's StoreItem objects are separate from the player's, so changing one count
		// never changes the other.
		_items.Add(ItemType.Airstrike,new StoreItem() { item = ItemType.Airstrike, count = 2, price = 5, isEnabled = true});
		_items.Add(ItemType.HealthKit,new StoreItem() { item = ItemType.HealthKit, count = 2, price = 5, isEnabled = true});
		
		_store = new Store();
		_store.storeItems = new Dictionary<ItemType, StoreItem>();
		_store.storeItems = _items;
		
	}
	
	public void InitializeGuns () {
		
		_gunsDictionary = new Dictionary<GunType, Gun>();
		// Only Gun1 starts unlocked; Gun2 and Gun3 stay locked unless their saved flag is 1.
		_gunsDictionary.Add(GunType.Gun1, new Gun(){ Type = GunType.Gun1, GunName = "Gun1" , Speed = 0.4f , IsLocked = false, Price = 200, ClipSize = 8, Damage = 50, RecoileStabilty = 90, Accuracy = 92, Range = 1000f, ReloadSpeed = 1.2f});
		_gunsDictionary.Add(GunType.Gun2, new Gun(){ Type = GunType.Gun2, GunName = "Gun2" , Speed = 0.2f , IsLocked = true, Price = 1500, ClipSize = 15, Damage = 100, RecoileStabilty = 95, Accuracy = 95, Range = 2000, ReloadSpeed = 1.0f});
		_gunsDictionary.Add(GunType.Gun3, new Gun(){ Type = GunType.Gun3, GunName = "Gun3" , Speed = 0.2f , IsLocked = true, Price = 2500, ClipSize = 20, Damage = 100, RecoileStabilty = 98, Accuracy = 99, Range = 3000, ReloadSpeed = 0.8f});
		// Applied on every rebuild, so a round's InitializeGuns keeps the saved unlocks.
		// Saved flags can only unlock a gun, never lock one, so a 0 leaves the built-in default.
		if(PlayerPrefs.GetInt(Constants.PLAYER_PREF_GUN2_UNLOCKED)==1) {
			_gunsDictionary[GunType.Gun2].IsLocked = false;
		}
		if(PlayerPrefs.GetInt(Constants.PLAYER_PREF_GUN3_UNLOCKED)==1) {
			_gunsDictionary[GunType.Gun3].IsLocked = false;
		}
		
	}
	
	/// <summary>
	/// Rebuilds the robot objects without reading any saved data, so Robot2 and Robot3 stay locked
	/// after every rebuild.
	/// </summary>
	public void InitializeRobots () {
		_robotsDictionary = new Dictionary<RobotType, Robot>();
        _robotsDictionary.Add(RobotType.Robot1, new Robot(){robotType = RobotType.Robot1,RobotName = "ENEMY", Speed=0.4f , IsLocked = false});
        _robotsDictionary.Add(RobotType.Robot2, new Robot(){robotType = RobotType.Robot2, RobotName = "ENEMY", Speed = 0.2f , IsLocked = true});
        _robotsDictionary.Add(RobotType.Robot3, new Robot(){robotType = RobotType.Robot3,RobotName = "ENEMY", Speed = 0.2f , IsLocked = true});
        
	}
	
	private void InitializeLevels () {
		_levelsDictionary = new Dictionary<int, Level>();
		// Each level gets its own Player and Enemy objects, so changing health during one level
		// leaves the other levels' values as they are.
		_levelsDictionary.Add(1, new Level() {
			player = new Player (){health=50f,totalHealth=50f,playerState=PlayerState.Idle,DamageFactor=10f},enemy = new Enemy(){DamageFactor = 5f,Health=500f, EnemyRobot=new Robot()},
			LevelNumber = 1, LevelType = LevelType.TimeBased, LevelTime=80, NumberOfEnemies = 1,TargetText = "Clear the City from Enemy Robot",bonus=5});
		_levelsDictionary.Add(2, new Level(){
			player = new Player(){health=50f,totalHealth=50f,playerState=PlayerState.Idle,DamageFactor=10f},enemy = new Enemy(){DamageFactor = 5f,Health=500f,EnemyRobot=new Robot()},
			LevelNumber = 2, LevelType = LevelType.TimeBased, LevelTime=80, NumberOfEnemies = 1,TargetText = "Get rid of Robot menace from the City",bonus=10});
		_levelsDictionary.Add(3, new Level(){
			player = new Player(){health=100f,totalHealth=100f,playerState=PlayerState.Idle,DamageFactor=10f},enemy = new Enemy(){DamageFactor = 10f,Health=500f,EnemyRobot=new Robot()},
			LevelNumber = 3, LevelType = LevelType.TimeBased, LevelTime=80, NumberOfEnemies = 1,TargetText = "Crush the Robots attacking your Town",bonus=10});
		_levelsDictionary.Add(4, new Level(){
			player = new Player(){health=150f,totalHealth=150f,playerState=PlayerState.Idle,DamageFactor=12f},enemy = new Enemy(){DamageFactor = 10f,Health=500f,EnemyRobot=new Robot()},
			LevelNumber = 4, LevelType = LevelType.TimeBased, LevelTime=120, NumberOfEnemies = 2,TargetText = "Multiple bots are approaching Crush them both",bonus=15});
		_levelsDictionary.Add(5, new Level(){
			player = new Player(){health=150f,totalHealth=150f,playerState=PlayerState.Idle,DamageFactor=12f},enemy = new Enemy(){DamageFactor = 10f,Health=500f,EnemyRobot=new Robot()},
			LevelNumber = 5, LevelType = LevelType.TimeBased, LevelTime=120, NumberOfEnemies = 2,TargetText = "Destroy them all and Clear the city.",bonus=15});
		_levelsDictionary.Add(6, new Level(){
			player = new Player(){health=140f,totalHealth=140f,playerState=PlayerState.Idle,DamageFactor=12f},enemy = new Enemy(){DamageFactor = 12f,Health=500f,EnemyRobot=new Robot()},
			LevelNumber = 6, LevelType = LevelType.TimeBased, LevelTime=120, NumberOfEnemies = 2,TargetText = "Destroy all enemy Robots",bonus=15});
		_levelsDictionary.Add(7, new Level(){
			player = new Player(){health=130f,totalHealth=130f,playerState=PlayerState.Idle,DamageFactor=12f},enemy = new Enemy(){DamageFactor = 12f,Health=500f,EnemyRobot=new Robot()},
			LevelNumber = 7, LevelType = LevelType.TimeBased, LevelTime=120, NumberOfEnemies = 2,TargetText = "Multiple bots are approaching Crush them both",bonus=15});
		_levelsDictionary.Add(8, new Level(){
			player = new Player(){health=120f,totalHealth=120f,playerState=PlayerState.Idle,DamageFactor=13f},enemy = new Enemy(){DamageFactor = 12f,Health=500f,EnemyRobot=new Robot()},
			LevelNumber = 8, LevelType = LevelType.TimeBased, LevelTime=120, NumberOfEnemies = 2,TargetText = "Kill them all",bonus=15});
		_levelsDictionary.Add(9, new Level(){
			player = new Player(){health=120f,totalHealth=120f,playerState=PlayerState.Idle,DamageFactor=13f},enemy = new Enemy(){DamageFactor = 12f,Health=500f,EnemyRobot=new Robot()},
			LevelNumber = 9, LevelType = LevelType.TimeBased, LevelTime=110, NumberOfEnemies = 2,TargetText = "Save the city and Destroy all Robots",bonus=15});
		// Level 10 is the only level whose enemy has 600 health instead of 500.
		_levelsDictionary.Add(10, new Level(){
			player = new Player(){health=110f,totalHealth=110f,playerState=PlayerState.Idle,DamageFactor=15f},enemy = new Enemy(){DamageFactor = 15f,Health=600f,EnemyRobot=new Robot()},
			LevelNumber = 10, LevelType = LevelType.TimeBased, LevelTime=110, NumberOfEnemies = 2,TargetText = "Be a hero and Kill them all",bonus=15});
		// A round plays as its level's Player, which shares the saved airstrikes and health kits.
		foreach (Level level in _levelsDictionary.Values) {
			// The same dictionary object is assigned, not a copy. Counts loaded later by
			// InitializeGame_FromPlayerPrefernces therefore show up in every level, and using an
			// item in one level changes the global player too.
			level.player.storeItems = _player.storeItems;
		}
		
	}
		
	
	
	/// <summary>
	/// Defaults: one level unlocked, music and sound on, and every state flag false.
	/// </summary>
	private void InitializeGame() {
		_game = new Game {
			enemyDamageFactor = 1f, levelsUnlocked=1, 
			currenLevel=1, isMusic = true, isSound=true, isSharedOnFacebook = false, 
			isPlayingFirstTime = false, isGamePaused = false, isGameOver = false, 
			isLevelCompleted=false, isGameStarted = false, mainMenuAdDisplayed = false, isRemovedAds = false};
	}
	
	/// <summary>
	/// Keys that were never saved read as 0. On a fresh install this gives levelsUnlocked 0, music
	/// and sound off, 0 coins and 0 of each item, in place of the built-in 1, on, 10 and 5. Call it
	/// after construction; the item lines throw if either item is missing from _player.storeItems.
	/// </summary>
	public void InitializeGame_FromPlayerPrefernces(){
		_game.levelsUnlocked= PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED);
		_game.isMusic = PlayerPrefs.GetInt(Constants.PLAYER_PREF_MUSIC)==1?true:false;
		_game.isSound = PlayerPrefs.GetInt(Constants.PLAYER_PREF_SOUND)==1?true:false;
		_game.isSharedOnFacebook = PlayerPrefs.GetInt(Constants.PLAYER_PREF_SHARED_ON_FACEBOOK)==1?true:false;
		_game.isPlayingFirstTime = PlayerPrefs.GetInt(Constants.PLAYER_PREF_PLAYING_FIRST_TIME)==1?true:false;
		_game.isRemovedAds = PlayerPrefs.GetInt(Constants.PLAYER_PREF_STORE_REMOVE_ADS)==1?true:false;
		_player.coins = PlayerPrefs.GetFloat(Constants.PLAYER_PREF_COINS);
		_player.storeItems[ItemType.Airstrike].count = PlayerPrefs.GetInt(Constants.PLAYER_PREF_AIRSTRIKE_COUNT);
		_player.storeItems[ItemType.HealthKit].count = PlayerPrefs.GetInt(Constants.PLAYER_PREF_HELTH_KIT_COUNT);
		
	}
	
	/// <summary>
	/// This placeholder has LevelTime 500, not the 80 of LevelsDictionary[1]; it is a separate
	/// object.
	/// </summary>
	private void InitializeLevel() {
		_level = new Level(){LevelNumber=1, LevelType = LevelType.TimeBased, NumberOfEnemies = 1,LevelTime=500};
	}

	/// <summary>
	/// Created on first access without locking. The whole constructor runs at that point, including
	/// the PlayerPrefs reads in InitializeGuns.
	/// </summary>
	public static MainGame Instance
	{
		get{
			if(_instance==null){
				_instance = new MainGame();
			}
			return _instance;
		}
	}
}
