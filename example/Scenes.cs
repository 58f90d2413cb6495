// The example's scene table: the part of the Unity player that the game's scenes would be.
// Each builder creates the game's scripts, places them, sets the numbers a scene would hold and wires
// the references that join the parts; every other empty reference is then filled as the inspector would.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class Scenes
{
    /// <summary>
    /// Platform of the last loaded scene whose name ends in Pc or Mob; it is kept across loads and
    /// read by Platform, Player and Fill while a scene is built.
    /// </summary>
    static bool mobile;

    /// <summary>
    /// Fills Engine.scenes with one builder per scene name; a name added twice keeps its last
    /// builder.
    /// </summary>
    public static void Register()
    {
        Add("LoadScreen", () => New<LoadScreen>("LoadScreen"));
        Add("TutorialBatalha", TutorialBatalha);
        // The chase sits at the top level with the mobile chase script, and the death detector
        // goes on the runner that Chase returns.
        Add("TutorialPerseg", () => Chase<MobilePersegChara>(null).AddComponent<PersegDeathDetect>());
        // Platform runs when the scene is built, not now; LosePerseg leaves mobile as it was, so
        // when it is reached from a Mob scene its first choice is MainMenuMob.
        Add("LosePerseg", () => EndScreen("MainMenu" + Platform(), "TutorialPerseg"));
        Add("ReguaMinisterio", () => EndScreen("MainMenu" + Platform(), "Gameplay01" + Platform()));
        Add("CreditosPc", () => EndScreen("MainMenuPc", "Gameplay07Pc"));
        Add("CreditosMob", () => EndScreen("MainMenuMob", "Gameplay07Mob"));
        Add("StateControl", () => New<StateControl>("StateControl"));
        // Each name comes bare and with Mob, for example PersegScene07 and PersegScene07Mob; the
        // bare one keeps the platform in force, and the Mob one sets mobile.
        foreach (string end in new string[] { "", "Mob" })
        {
            Add("PersegScene07" + end, () => Chase<PersegScene07>(null));
            Add("MenuNavegationTeste" + end, () => Menu<MenuNavegationTeste>());
            Add("SceneControlBase" + end, () => New<SceneControlBase>("SceneControlBase"));
        }
        // Both platforms share the same builders; only the name's suffix, through Add, decides
        // which controls Player gives and which flags Fill sets.
        foreach (string end in new string[] { "Pc", "Mob" })
        {
            Add("MainMenu" + end, () => Menu<MenuNavegation>());
            Add("Gameplay01" + end, Gameplay01);
            Add("Gameplay02" + end, Gameplay02);
            Add("Gameplay03" + end, Gameplay03);
            Add("Gameplay04" + end, Gameplay04);
            Add("Gameplay05" + end, () => New<Scene05Control>("Scene05Control"));
            Add("Gameplay06" + end, () => New<Scene06Control>("Scene06Control"));
            Add("Gameplay07" + end, Gameplay07);
        }
    }

    // A scene whose name ends in neither Pc nor Mob is built for the platform of the scene that led to it.
    static void Add(string name, Action build)
    {
        // The platform is set before build, so Player and Platform see it. Fill runs after build,
        // so it sees every object and leaves the builder's values alone.
        Engine.scenes[name] = () =>
        {
            // Gameplay01Pc sets mobile false, CreditosMob sets it true, and LoadScreen leaves it
            // unchanged.
            if (name.EndsWith("Mob") || name.EndsWith("Pc"))
            {
                mobile = name.EndsWith("Mob");
            }
            build();
            Fill();
        };
    }

    static string Platform()
    {
        return mobile ? "Mob" : "Pc";
    }

    static void Gameplay01()
    {
        // The player stands at z -150 facing -90; the TV, Janela and Telefone zones each carry a
        // trigger with its own scene index.
        Scene01Control control = New<Scene01Control>("Scene01Control");
        GameObject player = Player(0, -150, -90);
        New<TurotialControl>("TurotialControl").player = player;
        control.TVObject = Zone("TV", 10, -130, null);
        control.TVObject.AddComponent<DetectTrigger>().NextSceneIndex = 3;
        GameObject janela = Zone("Janela", -10, -130, null);
        janela.AddComponent<DetectTrigger>().NextSceneIndex = 6;
        control.Telefone = Zone("Telefone", 0, -110, null);
        control.Telefone.AddComponent<DetectTrigger>().NextSceneIndex = 8;
        // Switched off after its trigger is added, so the trigger exists but is inactive along
        // with it.
        control.Telefone.SetActive(false);
        TurnOnAfterTutorial turnOn = New<TurnOnAfterTutorial>("TurnOnAfterTutorial");
        turnOn.TV = control.TVObject;
        turnOn.Janela = janela;
        Zone("Cafe", 20, -140, null).AddComponent<BoolTriggerCena1>();
        Zone("Guia", -20, -140, null).AddComponent<GuideTrigger>().text = "Siga o som da TV";
        Zone("Wall", 0, -160, null).tag = "Wall";
        GameObject sound = Zone("Sound", 30, -120, null);
        sound.tag = "Sound";
        // Set after Loop, so the volume changes from 1 and the source prints the new value.
        Loop(sound, "Sound").volume = 0.9f;
    }

    static void Gameplay02()
    {
        Scene02Control control = New<Scene02Control>("Scene02Control");
        control.player = Player(0, 0, 0);
        control.elevador = Obj("elevador", 0, 0, null);
        control.cenario2 = Obj("cenario2", 0, 0, null);
        // Both triggers are children of the objects they belong to, so switching off cenario2 also
        // leaves its trigger inactive.
        GameObject elevador = Zone("ElevadorTrigger", 0, 10, control.elevador);
        elevador.AddComponent<IndexChangeTrigger>().setIndexToGo = 6;
        elevador.AddComponent<ElevadorSoundTrigger>();
        Zone("Cenario2Trigger", 0, 20, control.cenario2).AddComponent<IndexChangeTrigger>().setIndexToGo = 8;
        control.cenario2.SetActive(false);
        control.EMusicSound = Obj("EMusicSound", 0, 0, null);
        // The music source is added while EMusicSound is still on; the object is switched off
        // afterwards.
        control.ElevadorMusica = Loop(control.EMusicSound, "ElevadorMusica");
        control.EMusicSound.SetActive(false);
        // The assignment is the argument: the field gets the new object, and that same object gets
        // the looping source.
        Loop(control.streetAmbience = Obj("streetAmbience", 0, 0, null), "streetAmbience");
    }

    static void Gameplay03()
    {
        Scene03Control control = New<Scene03Control>("Scene03Control");
        control.player = Player(0, 0, 0);
        // The voice is its own source on a child of the player, separate from the player's step
        // source.
        control.PlayerAS = Voice(control.player, "PlayerAS");
        control.ambienceSound = Obj("ambienceSound", 0, 0, null);
        Loop(control.ambienceSound, "ambienceSound");
        control.ambienceSound.SetActive(false);
        Zone("Documento", 10, 0, null).AddComponent<IndexChangeTriggerScene03>().setIndexToGo = 19;
        for (int i = 1; i <= 3; i++)
        {
            // Three noise zones, at x -10, -20 and -30.
            Zone("Barulho" + i, -10 * i, 0, null).AddComponent<NoiseTriggerScene03>();
        }
    }

    static void Gameplay04()
    {
        Scene04Control control = New<Scene04Control>("Scene04Control");
        // Fill never replaces a value-type field, so this number stands.
        control.investigationMaxTime = 180;
        control.player = Player(0, 0, 0);
        control.PlayerAS = Voice(control.player, "PlayerAS");
        control.BatalhaSetUp = Obj("BatalhaSetUp", 0, 0, null);
        control.BatalhaScript = Fight<BattleScene04>(control.BatalhaSetUp);
        control.PersegSeuUp = Obj("PersegSeuUp", 0, 0, null);
        Chase<PersegScene04>(control.PersegSeuUp);
        // Each room gets one investigation trigger per number given: SalaTriggers has four and
        // VarandaTrigger three.
        control.SalaTriggers = Room("SalaTriggers", "Sala", 20, control.PlayerAS, 0, 0, 0, 0);
        control.VarandaTrigger = Room("VarandaTrigger", "Varanda", 40, control.PlayerAS, 0, 0, 0);
        control.QuartoTrigger = Room("QuartoTrigger", "Quarto", 60, control.PlayerAS, 1, 2, 3, 0);
        control.InicialPointSala = Obj("InicialPointSala", 20, 0, null).transform;
        control.InicialPointVaranda = Obj("InicialPointVaranda", 40, 0, null).transform;
        control.InicialPointQuarto = Obj("InicialPointQuarto", 60, 0, null).transform;
    }

    static void Gameplay07()
    {
        Scene07Control control = New<Scene07Control>("Scene07Control");
        control.player = Player(0, 0, 0);
        control.followVeraSetup = Obj("followVeraSetup", 0, 0, null);
        GameObject vera = Zone("Vera", 0, 10, control.followVeraSetup);
        // Wider than the radius 1 that Zone gives.
        vera.GetComponent<Collider>().radius = 2;
        VeraMovment movment = vera.AddComponent<VeraMovment>();
        movment.Speed = 2;
        // Both waypoints are children of followVeraSetup, so they switch on and off with it.
        movment.WayPoints = new GameObject[] { Obj("WayPoint1", 0, 20, control.followVeraSetup), Obj("WayPoint2", 0, 30, control.followVeraSetup) };
        Zone("Carlos", 30, 0, control.followVeraSetup).AddComponent<CarlosTrigger>();
        control.BatalhaSetUp = Obj("BatalhaSetUp", 0, 0, null);
        control.BatalhaScript = Fight<BattleScene07>(control.BatalhaSetUp);
        control.ambienciaBug = Obj("ambienciaBug", 0, 0, null);
        Loop(control.ambienciaBug, "ambienciaBug");
        control.ambienciaBug.SetActive(false);
    }

    static void TutorialBatalha()
    {
        // The controller is present but disabled, beside a fight on its own set-up object.
        New<Scene04Control>("Scene04Control").enabled = false;
        Fight<BattleScene04>(Obj("BatalhaSetUp", 0, 0, null));
    }

    static void EndScreen(string sceneOneClick, string sceneTwoClick)
    {
        LoadOnClicks clicks = New<LoadOnClicks>("LoadOnClicks");
        clicks.sceneOneClick = sceneOneClick;
        clicks.sceneTwoClick = sceneTwoClick;
    }

    static void Menu<T>() where T : MonoBehaviour
    {
        // Dynamic because T is known only at run time; a T without these fields makes the
        // assignment throw a RuntimeBinderException while the scene is built.
        dynamic menu = New<T>(typeof(T).Name);
        menu.moveInputDeadZone = 50f;
        menu.lookInputDeadZone = 50f;
    }

    static T Fight<T>(GameObject setUp) where T : MonoBehaviour
    {
        // The fight numbers are assigned through dynamic for the same reason; a battle type
        // lacking any of them throws when the scene is built.
        dynamic fight = setUp.AddComponent<T>();
        fight.enemyAttackTimer = 2;
        fight.timeToBegin = 2;
        fight.canAttackTime = 3;
        fight.maxHpPlayer = 4;
        fight.maxHpEnemy = 3;
        fight.enemyDamage = 1;
        fight.playerDamage1 = 1;
        fight.playerDamage2 = 1;
        fight.playerDamage3 = 1;
        // Made here and switched off, so Fill finds the field non-null and does not replace it.
        fight.AttackPanel = Obj("AttackPanel", 0, 0, null);
        fight.AttackPanel.SetActive(false);
        // The dynamic value converts back to T on return.
        return fight;
    }

    // The runner, the enemy behind it and the finish ahead, apart from the rest of the scene.
    static GameObject Chase<T>(GameObject setUp) where T : MonoBehaviour
    {
        // The runner starts at x 100, the enemy 4 behind it at z -4, and the finish lies at z 40;
        // with a null set-up all three are top-level.
        GameObject runner = Obj("Corredor", 100, 0, setUp);
        runner.AddComponent<Rigidbody>().drag = 1;
        runner.AddComponent<AudioSource>().playOnAwake = false;
        runner.AddComponent<ResonanceAudioSource>();
        runner.AddComponent<Collider>();
        dynamic chase = runner.AddComponent<T>();
        chase.runForce = 3f;
        chase.maxSpeed = 5f;
        chase.fallRecovery = 3f;
        chase.minimunTimeBetwenSteps = 0.2f;
        GameObject enemy = Obj("Meliante", 100, -4, setUp);
        enemy.tag = "Enemy";
        enemy.AddComponent<Rigidbody>();
        enemy.AddComponent<Collider>();
        enemy.AddComponent<PersegEnemy>().speed = 2;
        chase.enemy = enemy;
        // AddComponent returns the collider, whose gameObject is Chegada, so the tag lands on
        // Chegada.
        Obj("Chegada", 100, 40, setUp).AddComponent<Collider>().gameObject.tag = "WinCollider";
        // The two buttons are never parented, so switching the set-up off leaves them on.
        chase.RButton = Obj("RButton", 0, 0, null);
        chase.RButton.AddComponent<MyButton>();
        chase.LButton = Obj("LButton", 0, 0, null);
        chase.LButton.AddComponent<MyButton>();
        return runner;
    }

    static GameObject Room(string name, string zone, float x, AudioSource playerAS, params int[] items)
    {
        GameObject room = Obj(name, x, 0, null);
        // The i-th trigger is named zone plus i+1 and sits at z 10*(i+1). For example,
        // QuartoTrigger with 1, 2, 3, 0 gives Quarto1 to Quarto4 at z 10 to 40 with those item
        // indexes, each with a 3-second clip of its own name.
        for (int i = 0; i < items.Length; i++)
        {
            InvestTrigger trigger = Zone(zone + (i + 1), x, 10 * (i + 1), room).AddComponent<InvestTrigger>();
            trigger.PlayerAS = playerAS;
            trigger.AudioTime = 3;
            trigger.ClipToPlay = Clip(zone + (i + 1), 3);
            trigger.relevantItensIndex = items[i];
        }
        // Switched off after its triggers are placed, so all of them are inactive through the
        // hierarchy.
        room.SetActive(false);
        return room;
    }

    // Tagged Player, with a rigidbody, a source for the steps, a collider, DetectWall, DetectSound and the controls.
    static GameObject Player(float x, float z, float facing)
    {
        GameObject player = Obj("Player", x, z, null);
        player.tag = "Player";
        // facing is a yaw in degrees about the y axis.
        player.transform.eulerAngles = new Vector3(0, facing, 0);
        player.AddComponent<Rigidbody>().drag = 5;
        player.AddComponent<AudioSource>().playOnAwake = false;
        player.AddComponent<Collider>();
        player.AddComponent<DetectWall>().playerAS = Voice(player, "playerAS");
        player.AddComponent<DetectSound>();
        // Read while the scene is built, after Add has set it from the scene's name.
        if (mobile)
        {
            OneJoyMobileControlChara controls = player.AddComponent<OneJoyMobileControlChara>();
            controls.moveSpeed = 5;
            controls.turnSpeed = 2;
            controls.moveInputDeadZone = 50;
            controls.lookInputDeadZone = 50;
        }
        else
        {
            PcControlChara controls = player.AddComponent<PcControlChara>();
            controls.walkSpeed = 5;
            controls.turnSpeed = 2;
        }
        return player;
    }

    static GameObject Zone(string name, float x, float z, GameObject parent)
    {
        GameObject zone = Obj(name, x, z, parent);
        zone.AddComponent<Collider>().radius = 1;
        return zone;
    }

    // A voice that the controls' stopping of the step source must not cut: its own source on a child of the player.
    static AudioSource Voice(GameObject player, string name)
    {
        AudioSource voice = Obj(name, 0, 0, player).AddComponent<AudioSource>();
        voice.playOnAwake = false;
        return voice;
    }

    static AudioSource Loop(GameObject o, string clip)
    {
        AudioSource source = o.AddComponent<AudioSource>();
        source.clip = Clip(clip, 1);
        source.loop = true;
        return source;
    }

    static T New<T>(string name) where T : MonoBehaviour
    {
        // Each script gets its own object at the origin, named as asked.
        return Obj(name, 0, 0, null).AddComponent<T>();
    }

    static GameObject Obj(string name, float x, float z, GameObject parent)
    {
        // The constructor registers the object with the engine, so Fill and the game's commands
        // find it.
        GameObject o = new GameObject(name);
        o.transform.position = new Vector3(x, 0, z);
        if (parent != null)
        {
            o.transform.SetParent(parent.transform);
        }
        return o;
    }

    static AudioClip Clip(string name, int seconds)
    {
        // seconds*1000 samples at 1000 a second give a length of exactly seconds; for example,
        // Clip(name, 3) lasts 3.
        return AudioClip.Create(name, seconds * 1000, 1, 1000, false);
    }

    // As the inspector would have been: the platform flags, then each empty reference by its field's name.
    static void Fill()
    {
        foreach (GameObject o in Engine.Objects())
        {
            foreach (MonoBehaviour b in o.GetComponents<MonoBehaviour>())
            {
                foreach (FieldInfo field in b.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    Type type = field.FieldType;
                    // Private fields count only with SerializeField, as the inspector would show
                    // them; public fields always count.
                    if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null)
                    {
                        continue;
                    }
                    // These flags are written even when a builder set them, so they always match
                    // the scene's platform.
                    if (type == typeof(bool) && (field.Name == "IsMobile" || field.Name == "isMobile" || field.Name == "Mobile"))
                    {
                        field.SetValue(b, mobile);
                    }
                    else if (field.GetValue(b) != null)
                    {
                    }
                    else if (type == typeof(AudioClip))
                    {
                        // Reached only for null fields. A value-type field is never null, so ints,
                        // floats and other bools keep what the builder or the script gave them.
                        field.SetValue(b, Clip(field.Name, 1));
                    }
                    else if (type == typeof(Sprite))
                    {
                        // A bare sprite that carries only the field's name.
                        field.SetValue(b, new Sprite { name = field.Name });
                    }
                    else if (type == typeof(GameObject))
                    {
                        // A new top-level object at the origin, named after the field.
                        field.SetValue(b, Obj(field.Name, 0, 0, null));
                    }
                    else if (type == typeof(Transform))
                    {
                        field.SetValue(b, Obj(field.Name, 0, 0, null).transform);
                    }
                    else if (type == typeof(AudioSource) || type == typeof(Text) || type == typeof(Image) || type == typeof(Slider) || type == typeof(ResonanceAudioSource))
                    {
                        // The component goes on a fresh object named after the field; for example,
                        // a null Text field named score gets a Text on a new object called score.
                        field.SetValue(b, Obj(field.Name, 0, 0, null).AddComponent(type));
                    }
                    else if (type.IsSubclassOf(typeof(MonoBehaviour)))
                    {
                        // Objects are searched in engine order. The first object with a match
                        // fills the field, because the null check then skips later objects, while
                        // inside that object the last matching script wins. Any matching script
                        // counts, b itself included; a field with no match, or of a type not
                        // listed here, stays null.
                        foreach (GameObject other in Engine.Objects())
                        {
                            if (field.GetValue(b) == null && other.GetComponent<MonoBehaviour>() != null)
                            {
                                foreach (MonoBehaviour script in other.GetComponents<MonoBehaviour>())
                                {
                                    if (type.IsInstanceOfType(script))
                                    {
                                        field.SetValue(b, script);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
