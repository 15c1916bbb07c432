/*
 * Start loads the map and lane-property JSON configs from Resources, gives each map its lane
 * properties, then connects to Photon and starts a single-player game on the map chosen by arena.
 */
using Belvinia.Entities;
using UnityEngine;

public class InstantGameplayManager : MonoBehaviour
{
    public enum Arena { BowlingAlley, Ship, Casino, Disco, Street, SpaceStation, ArtGallery }

    public Arena arena;

    private MapsConfig maps = new MapsConfig();
    private PropertiesConfig propertyConfig = new PropertiesConfig();

    protected string CONFIG_NAME_FOR_MAPS = "maps";
    protected string CONFIG_NAME_FOR_ITEMS_PROPERTIES = "itemsProperties";

    [SerializeField] private GameObject[] lanes;


    // Use this for initialization
    void Start ()
    {
        // Maps
        TextAsset txt = null;
        txt = Resources.Load<TextAsset>("Configs/" + CONFIG_NAME_FOR_MAPS);
        maps.FromJson(txt.text);

        // Lane properties
        txt = Resources.Load<TextAsset>("Configs/" + CONFIG_NAME_FOR_ITEMS_PROPERTIES);
        propertyConfig.FromJson(txt.text);

        // Lane properties must be attached here, before a map is handed to PhotonManager as
        // CurrentMap.
        foreach (MapData map in maps.maps)
        {
            map.laneProperty = propertyConfig.GetLaneProperties(map.laneId);
        }

        // Connect to server
        Singleton<PhotonManager>.Instance.ConnectToPhoton();
        // The enum's position indexes the list, so the maps config must keep enum order: Casino
        // (2) picks the third map.
        Singleton<PhotonManager>.Instance.CurrentMap = maps.maps[((int)arena)];
        Singleton<PhotonManager>.Instance.StartSinglePlayerGame();
    }
}
