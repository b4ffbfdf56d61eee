/*
 * Drives the carried antenna's feedback each frame: it measures how far this object is from the
 * map's wifi place tile, and turns that into a light colour, a blink, a signal bar fill and
 * whether the map portal is open. Init must run first, because it pulls the UI images, player,
 * portal and two map tiles from the GameController. Update then reads those cached references
 * every frame. The compass is turned toward either the end-point tile or this object, depending on
 * whether the antenna is parented and the portal is active.
 */
using UnityEngine;
using UnityEngine.UI;
using Color = UnityEngine.Color;
using Image = UnityEngine.UI.Image;

public class AntennaHandler : MonoBehaviour
{
    private Transform targetAntenna;
    private Transform targetPortal;
    private Transform portal;
    private Transform player;
    public EnLight color;
    public Light light;
    public Image signal;
    public Image compass;
    private float _speed = 10f;
    public enum EnLight
    {
        Red,
        Orange,
        Green
    }
    
    private float distance = 26;

    private GameController controller;

    private bool shouldBlink = true;
    
    /// <summary>
    /// Caches everything Update needs. Update returns early while targetAntenna, signal or player
    /// are still unset. Both tile transforms come from MapManager.GetTileSafe, using the map's wifi
    /// place point and end point coordinates.
    /// </summary>
    public void Init(GameController controller)
    {
        this.controller = controller;

        light.range = 0.6f;
        compass = controller.UIController.GameplayView.Compass;
        signal = controller.UIController.GameplayView.Singal;

        player = controller.Player.transform;
        
        portal = controller.MapPortal.transform;
        
        targetAntenna = MapManager.GetTileSafe(controller.MapController.MapInstance.Tiles, controller.MapController.MapInstance.wifiPlacePointX, controller.MapController.MapInstance.wifiPlacePointY).transform;
        targetPortal = MapManager.GetTileSafe(controller.MapController.MapInstance.Tiles, controller.MapController.MapInstance.endPointX, controller.MapController.MapInstance.endPointY).transform;
    }

    void Update()
    {
        if (targetAntenna == null || signal == null || player == null)
        {
            return;
        }

        // Distance is taken on the horizontal x-z plane, so height is ignored. For example, the
        // tile at x=0, z=0 and this object at x=3, z=4 gives 5.
        distance = Mathf.Abs(Vector2.Distance(new Vector2(targetAntenna.position.x, targetAntenna.position.z),new Vector2(transform.position.x,transform.position.z)));
        // The portal is disabled every frame and re-enabled only in the nearest band, so it stays
        // open just while the antenna sits within 2 units.
        controller.MapPortal.DisablePortal();
        
        // Below 2: steady green at intensity 30 and a full bar. Below 10: green, 0.8. Below 25:
        // orange, 0.6. From 25: red, 0.4. The first band wins where bands overlap.
        if (distance < 2)
        {
            controller.MapPortal.EnablePortal();
            color = EnLight.Green;
            shouldBlink = false;
            light.intensity = 30;
            signal.fillAmount = 1f;
        }  else if (distance > 1 && distance < 10)
        {
            color = EnLight.Green;
            shouldBlink = true;
            signal.fillAmount = 0.8f;
        } else if (distance >= 10 && distance < 25)
        {
            color = EnLight.Orange;
            shouldBlink = true;
            signal.fillAmount = 0.6f;
        } else if (distance >= 25)
        {
            color = EnLight.Red;
            shouldBlink = true;
            signal.fillAmount = 0.4f;
        } 

        // Turns the chosen band into the light's colour; orange is built from explicit RGBA
        // components.
        switch (color)
        {
            case EnLight.Green:
            {
                light.color = Color.green;
                break;
            }
            case EnLight.Orange:
            {
                light.color = new Color(1,0.5882353f,0,1);
                break;
            }
            case EnLight.Red:
            {
                light.color = Color.red;
                break;
            }
        }

        // PingPong(Time.time, 1) rises from 0 to 1 and falls back every two seconds, so intensity
        // swings between 0 and 30. At Time.time 1.5 it gives 0.5, so intensity is 15. In the
        // steady band this is skipped and the 30 set above holds.
        if (shouldBlink)
        {
            light.intensity = Mathf.PingPong(Time.time, 1f)*30;
        }

        
        Vector3 direction;
        // When this object has no parent and the portal is active, the compass tracks the
        // end-point tile; otherwise it tracks this object. Either way the vector runs from that
        // target to the player.
        if (!transform.parent && portal.gameObject.activeInHierarchy)
        {
            direction =  player.transform.position - targetPortal.position;
        }
        else
        {
            direction =  player.transform.position - transform.position;
        }

        direction = direction.normalized;
        
        // The world x-z direction becomes a 2D vector, and its signed angle is measured from 2D up
        // (world z); counterclockwise is positive.
        var angle = Vector2.SignedAngle(Vector2.up, new Vector2(direction.x, direction.z));

        // Rotates the compass image about its z axis with a 90 degree offset. A direction along
        // world +x gives an angle of -90, so the rotation is 0.
        compass.transform.rotation = Quaternion.Euler(0, 0, angle + 90);
    }
}
