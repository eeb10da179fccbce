// Does the engine's part: builds in code the objects that the game's scene would hold and wires
// their public fields as the scene would. Textures and materials are blank placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// A Scene must be built before any Loop.Frame, and building one wipes whatever an earlier Scene
/// made.
/// </summary>
public class Scene
{
    public StateMachine machine;
    public StateGame game;
    public MoveChicken poule;
    public BonusProtection nid;
    public MonstreB monstreBprefab;
    public MonstreB monstreRprefab;

    public Scene()
    {
        // Clear removes every root object, so the objects of an earlier Scene disappear and each
        // test starts from an empty world.
        Loop.Clear();
        machine = new GameObject("StateMachine").AddComponent<StateMachine>();
        machine.ecrans = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            // Screen i is named after State i, which matches StateMachine.SetState, which shows
            // ecrans[(int)state].
            machine.ecrans[i] = new GameObject(((State)i).ToString());
            // Every screen starts hidden. Components added below a hidden screen get Awake and
            // OnEnable only when SetState shows it.
            machine.ecrans[i].SetActive(false);
        }
        // All game objects hang under the GAME screen, so they wake and update only while that
        // screen is shown.
        Transform ecran = machine.ecrans[(int)State.GAME].transform;

        nid = Objet("nid", ecran, new Vector3(0, 0, 0)).AddComponent<BonusProtection>();
        nid.magicalFlower = Prefab("fleur", 1f).AddComponent<pickFlower>();
        nid.poussinMaterial = new Material { name = "poussin" };
        // Poussins reports this texture's name, "fleur", while the flower's power is on.
        nid.lePouvoirDesFleurs = new Material { name = "fleur", mainTexture = new Texture { name = "fleur" } };
        for (int i = 0; i < 3; i++)
        {
            // Each chick is a holder under nid with one "Toon Chick" child carrying the Renderer.
            // Poussins reads child 0 of each holder, so it relies on this two-level shape.
            GameObject poussin = Objet("Toon Chick", Objet("poussin" + i, nid.transform, new Vector3(i - 1, 0, 0)).transform, new Vector3(i - 1, 0, 0));
            // All three renderers are given one shared Material; the stub Renderer copies it on
            // first read.
            poussin.AddComponent<Renderer>().material = nid.poussinMaterial;
            poussin.AddComponent<ChooseColor>().textures = new[] { new Texture { name = "jaune" }, new Texture { name = "blanc" }, new Texture { name = "brun" } };
        }

        // The egg prefab has a 0.5 collider and a Rigidbody, so its copies move by velocity and
        // can touch.
        GameObject oeuf = Prefab("oeuf", 0.5f);
        oeuf.AddComponent<Rigidbody>();
        poule = Objet("poule", ecran, new Vector3(0, 0, -3)).AddComponent<MoveChicken>();
        poule.gameObject.tag = "Player";
        poule.gameObject.AddComponent<Rigidbody>();
        poule.gameObject.AddComponent<Animator>();
        // Spheres touch when closer than the sum of their radii: 3 units from a monster of radius
        // 2.
        poule.gameObject.AddComponent<SphereCollider>().radius = 1f;
        poule.EggPrefab = oeuf.AddComponent<Egg>();
        // A radius of 0 gives the particle prefabs no collider.
        poule.particuleprefab = Prefab("particules", 0);
        poule.particuleprefabB = Prefab("particulesB", 0);
        poule.flower = nid;
        poule.scoreoeuf = Objet("scoreoeuf", ecran, new Vector3()).AddComponent<Text>();
        poule.eclair = Objet("eclair", ecran, new Vector3()).AddComponent<Text>();

        game = Objet("StateGame", ecran, new Vector3()).AddComponent<StateGame>();
        // The prefab is also kept on Scene so tests can set its NavMeshAgent speed.
        game.monstreBprefab = monstreBprefab = Monstre("Monstre");
        game.monstreRprefab = monstreRprefab = Monstre("MonstreR");
        game.pool_monstres = Prefab("pool_monstres", 0);
        // The four spawn points each lie 15 units from the origin, where the nid sits.
        game.point1 = Objet("point1", ecran, new Vector3(15, 0, 0));
        game.point2 = Objet("point2", ecran, new Vector3(-15, 0, 0));
        game.point3 = Objet("point3", ecran, new Vector3(0, 0, 15));
        game.point4 = Objet("point4", ecran, new Vector3(0, 0, -15));
        game.poule = poule.gameObject;
        game.nest = nid.gameObject;
        game.poussin = nid;
        game.scoremonstre = Objet("scoremonstre", ecran, new Vector3()).AddComponent<Text>();
    }

    // Each chick's texture name, "-" for a hidden chick.
    public string[] Poussins()
    {
        // A shown chick without a texture gives "none". Reading material here gives each renderer
        // its own copy.
        return nid.transform.Cast<Transform>().Select(p => p.gameObject.activeSelf ? p.GetChild(0).GetComponent<Renderer>().material.mainTexture?.name ?? "none" : "-").ToArray();
    }

    private static GameObject Objet(string name, Transform parent, Vector3 position)
    {
        GameObject objet = new GameObject(name);
        objet.transform.SetParent(parent);
        objet.transform.position = position;
        return objet;
    }

    // A prefab is kept inactive; a radius above 0 gives it a SphereCollider.
    private static GameObject Prefab(string name, float radius)
    {
        GameObject prefab = new GameObject(name);
        // Being inactive keeps a prefab out of FindObjectsOfType, so it never updates or collides.
        prefab.SetActive(false);
        if (radius > 0)
        {
            prefab.AddComponent<SphereCollider>().radius = radius;
        }
        return prefab;
    }

    private static MonstreB Monstre(string tag)
    {
        GameObject monstre = Prefab(tag, 2f);
        // The tag equals the name; tests and the printout tell the two kinds apart by it.
        monstre.tag = tag;
        monstre.AddComponent<NavMeshAgent>();
        monstre.AddComponent<Animator>();
        return monstre.AddComponent<MonstreB>();
    }
}
