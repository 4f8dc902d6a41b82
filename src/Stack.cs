/*
 * Counter stack that, when clicked with empty hands, gives a new product or container, and that
 * takes back an empty matching container. Returned containers are counted in countOfPutoff, and
 * later buys use that count up first, creating containers with saveInGame set to false. The stack
 * also shows hover info and sends tutorial input checks while hovered. It saves its countOfPutoff
 * keyed by idToCreate, registered with the save manager while it exists.
 */
using DarkTonic.MasterAudio;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LanleTix;

public class Stack : SpawnPoint, ICost, ISaveable
{
  public bool SaveInDefaultSave => true;

  public int SavePriority => 0;

  public int idToCreate;
  /// <summary>
  /// Number of containers returned to this stack and not yet taken again.
  /// </summary>
  public int countOfPutoff;

  [SerializeField]
  internal StackType type;

  [SerializeField]
  string customPickSound = "PlateOnTable";

  /// <summary>
  /// Only container stacks have a price, read from the price table by idToCreate. All other stacks
  /// cost 0.
  /// </summary>
  public float Cost
    => type == StackType.Container
    ? Game.Configurations.Common.Prices.GetPrice(idToCreate, AssetBundleType.CONTAINERS)
    : 0;

  /// <summary>
  /// Static, so one listener hears buys from every stack.
  /// </summary>
  public static event System.Action<Clickable> OnBuy;

  public override void Awake()
  {
    base.Awake();
    Game.SaveLoadManager.RegisterToSave(this);
  }

  void OnDestroy()
  {
    Game.SaveLoadManager.UnregisterFromSave(this);
  }

  public override void OnLeftClick()
  {
    if (Player.Me.ActiveMovable == null)
    {
      switch (type)
      {
        case StackType.Product:
          {
            Product product = TemporalSingleton<ProductsManager>.Me.CreateProduct(idToCreate, this, true);

            if (OnBuy != null)
            {
              OnBuy(product);
            }

            break;
          }
        case StackType.Container:
          {
            // Without this ability the click does nothing.
            if (!Player.Me.HasAbilityForSchool(PlayerActionAbility.BuyContainers))
            {
              break;
            }

            bool saveInGame;
            // For example, with 2 returned, the next two buys pass false and bring the count to 0,
            // and the third passes true.
            if (countOfPutoff > 0)
            {
              saveInGame = false;
              countOfPutoff--;
            }
            else
            {
              saveInGame = true;
            }

            Container container = Game.KitchenServices.ObjectsFactory.CreateContainer(idToCreate, this, false, saveInGame, false);

            // Pick is called before the null check below. If creation failed, PickIsLocked is set
            // back to false and a returned container taken for it is counted back.
            ActionsManager.Me.Pick(container);
            MasterAudio.PlaySound3DAtTransform(customPickSound, transform);

            if (OnBuy != null && container != null)
            {
              OnBuy(container);
            }
            else if (container == null)
            {
              ActionsManager.Me.PickIsLocked = false;
              if (!saveInGame)
              {
                countOfPutoff++;
              }
            }
            break;
          }
      }
    }
    else if (Player.Me.ActiveContainer != null)
    {
      // Only an empty container with this stack's own ID can be returned, and only to a container
      // stack.
      if ((Player.Me.ActiveContainer.movables.Count == 0
        && type == StackType.Container
        && Player.Me.ActiveContainer.id == idToCreate))
      {
        // Kept in a local so the drop callback acts on the container held at click time.
        IMovable movable = Player.Me.ActiveMovable;
        // The removal, count, sound and plate report run in Drop's callback, after the drop.
        ActionsManager.Me.Drop(this, () => 
        {
          ActionsManager.Me.Remove(movable);
          countOfPutoff++;
          MasterAudio.PlaySound3DAtTransform(customPickSound, this.transform);
          TemporalSingleton<PlateCounter>.Me.ReportDestroy(movable as Container);
        });
      }
    }
  }

  public override void OnHover(bool over, bool beforeClick, bool lookForRange = true) {
    // Always passes true for the range check, whatever lookForRange says. Each hover-in starts
    // another DisplayOnHover coroutine, and hover-out only clears shouldDisplayOnHover.
    base.OnHover(over, beforeClick, true);
    if (over == true) {
      shouldDisplayOnHover = true;
      StartCoroutine(DisplayOnHover());
    } else
      shouldDisplayOnHover = false;
  }

  protected override void sendInfoToHoverWindow() {
    base.sendInfoToHoverWindow();
    CS.GUI.GUIKitchen.Me.hoverWindow.Show(this);
  }


  /// <summary>
  /// Stores the ID with the count so loading can find the matching stack.
  /// </summary>
  public ISavePack SaveYourself()
  {
    StackSave save = new StackSave();
    save.id = idToCreate;
    save.countOfPutoff = countOfPutoff;

    return save;
  }

  internal enum StackType
  {
    Product, Container, Tool
  }

  public class StackSave : ISavePack
  {
    public int id;
    public int countOfPutoff;

    public void AfterLoad()
    {
      // Restores onto the first stack found in the scene whose idToCreate matches, so among stacks
      // sharing an ID only that one gets the value; with no such stack nothing is restored.
      Stack stack = GameObject.FindObjectsOfType<Stack>().ToList().Find(st => st.idToCreate == id);
      if (stack != null)
      {
        stack.countOfPutoff = countOfPutoff;
      }
    }

    public void BeforeSave()
    {
    }

    public bool BinaryData(out int id, out byte[] data)
    {
      data = null;
      id = int.MinValue;
      return false;
    }

    public void DeserializeBinary(Dictionary<int, byte[]> data)
    {
    }
  }

  /// <summary>
  /// While hovered with empty hands, it calls the input system's left-click check with a tutorial
  /// key for product or container stacks. Tool stacks send none.
  /// </summary>
  public override void Update() {
    base.Update();
    if (IsHovered && Player.Me.ActiveMovable == null) {
      switch (type) {
      case StackType.Product:
        Game.Input.LeftClick.GetButtonDown(true, "tut_buyprod");
        break;
      case StackType.Container:
        Game.Input.LeftClick.GetButtonDown(true, "tut_buycon");
        break;
      }
    }
  }
}
