/*
 * Throws objects into the scene from a collection of IDs grouped by object type. SpawnElements
 * starts a coroutine that picks one entry per interval, creates a spawn point at the set transform
 * or custom pose, and has ProductTransformator create the object there. When the object registers
 * with its point, it is thrown in a random direction and emptied points are destroyed. Initialize
 * must run first, because it creates the spawn point list.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using WIUtils;
using UnityEngine;

namespace ProductsTransformation
{
	public class MagicalObjectsSpawner : MonoBehaviour
	{
		[Header("[ Settings ]")]
		[SerializeField]
		private float secondsIntervalBetweenSpawns;

		[SerializeField]
		private float throwForce = 1;

		[SerializeField]
		private float throwRollAngleRange = 30;

		[SerializeField]
		private DummySpawnPoint beginSpawnPointTemplate;

		[SerializeField]
		private Transform spawnPosition;

		[SerializeField]
		private Transform throwDirectionHelperTransform;

		/// <summary>
		/// When set, picked IDs stay in the collection, so the coroutine's count never drops and it
		/// keeps spawning until Deinitialize stops it.
		/// </summary>
		[SerializeField]
		private bool dontRemoveFromCollectionAfterCreate;

		/// <summary>
		/// PopRandomSpawnSetup2 draws uniformly from all remaining entries; the other method first
		/// draws a random non-empty type, which favors types with few IDs.
		/// </summary>
		[SerializeField]
		private bool useSecondRandomMethod;

		[SerializeField]
		private bool showOutlineOnSpawnedObjects;

		private delegate bool RandomFunc(out ObjectType objectType, out int id);

		private Vector3 customSpawnPosition;
		private Quaternion customSpawnRotation;

		public bool IsInitialized
		{
			get; private set;
		}

		public bool IsSpawning
		{
			get; private set;
		}

		public float ThrowForce
		{
			get { return throwForce;}
		}

		public ObjectsIDCollection CurrentObjectsIDCollection
		{
			get; private set;
		}

		private List<DummySpawnPoint> CreatedSpawnPoints
		{
			get;
			set;
		}

		/// <summary>
		/// The assigned transform wins; the custom pose applies only after the Vector3 overload of
		/// SetCustomSpawnPosition clears it.
		/// </summary>
		private Vector3 SpawnPosition
		{
			get
			{
				if (spawnPosition != null)
				{
					return spawnPosition.position;
				}
				else
				{
					return customSpawnPosition;
				}
			}
		}

		private Quaternion SpawnRotation
		{
			get
			{
				if (spawnPosition != null)
				{
					return spawnPosition.rotation;
				}
				else
				{
					return customSpawnRotation;
				}
			}
		}

		public void Initialize()
		{
			if (IsInitialized)
			{
				return;
			}

			IsSpawning = false;

			CreatedSpawnPoints = new List<DummySpawnPoint>();

			IsInitialized = true;
		}

		public void Deinitialize()
		{
			if (!IsInitialized)
			{
				return;
			}

			StopAllCoroutines();

			IsSpawning = false;

			IsInitialized = false;
		}

		/// <summary>
		/// Ignored during an active run, so no second coroutine starts; IsSpawning is cleared when
		/// the coroutine ends.
		/// </summary>
		public void SpawnElements(ObjectsIDCollection objectsIDCollection)
		{
			if (IsSpawning || objectsIDCollection == null)
			{
				return;
			}

			IsSpawning = true;

			SetObjectsIDCollection(objectsIDCollection);

			StartCoroutine(SpawnElementsCoroutine());
		}

		public void SetObjectsIDCollection(ObjectsIDCollection objectsIDCollection)
		{
			CurrentObjectsIDCollection = objectsIDCollection;
		}

		/// <summary>
		/// The first object spawns at once, before any wait.
		/// </summary>
		private IEnumerator SpawnElementsCoroutine()
		{
			while (CurrentObjectsIDCollection.GetIDCount() > 0)
			{
				if (!SpawnRandomObjectFromCollection())
				{
					break;
				}

				yield return new WaitForSeconds(secondsIntervalBetweenSpawns);
			}

			IsSpawning = false;
		}

		public void SetCustomSpawnPosition(Transform newSpawnTransform)
		{
			spawnPosition = newSpawnTransform;
		}

		public void SetCustomSpawnPosition(Vector3 newPosition, Quaternion newRotation)
		{
			spawnPosition = null;
			customSpawnPosition = newPosition;
			customSpawnRotation = newRotation;
		}

		public bool SpawnRandomObjectFromCollection()
		{
			ObjectType type;
			int id;

			RandomFunc func = null;
			if (useSecondRandomMethod)
			{
				func = PopRandomSpawnSetup2;
			}
			else
			{
				func = PopRandomSpawnSetup;
			}

			// Returns true once an entry was picked even if creation threw, so the coroutine moves
			// past a bad ID after logging it.
			if (func(out type, out id))
			{
				try
				{
					ProductTransformator.CreateObject(type, id, CreateBeginSpawnPoint());
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("Failed creating object {0} {1}. Message: [{2}]. Stack trace: [{3}]", type, id, ex.Message, ex.StackTrace);
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Keeps picking until CreateObject returns an object, and stops on an exception or when
		/// nothing is left to pick.
		/// </summary>
		public void SpawnRandomObjectFromCollectionLooped()
		{
			ObjectType type;
			int id;

			bool success = false;

			RandomFunc func = null;
			if (useSecondRandomMethod)
			{
				func = PopRandomSpawnSetup2;
			}
			else
			{
				func = PopRandomSpawnSetup;
			}

			do
			{
				if (func(out type, out id))
				{
					try
					{
						success = ProductTransformator.CreateObject(type, id, CreateBeginSpawnPoint()) != null;
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("Failed creating object {0} {1}. Message: [{2}]. Stack trace: [{3}]", type, id, ex.Message, ex.StackTrace);
						break;
					}
				}
				else
				{
					return;
				}
			} while (!success);
		}

		private bool PopRandomSpawnSetup(out ObjectType objectType, out int id)
		{
			objectType = ObjectType.Product;
			id = 0;

			List<ObjectType> consideredTypes = new List<ObjectType>();
			consideredTypes.AddRange((ObjectType[])Enum.GetValues(typeof(ObjectType)));


			// Types are drawn without replacement, so each empty type is tried once; the chosen
			// type's last ID is removed, or with removal disabled a random ID is taken and kept.
			while (consideredTypes.Count > 0)
			{
				objectType = consideredTypes.RandomElement();

				consideredTypes.Remove(objectType);

				var IDCollection = CurrentObjectsIDCollection.GetIDCollection(objectType);

				if (IDCollection.Count > 0)
				{
					if (!dontRemoveFromCollectionAfterCreate)
					{
						id = IDCollection.Last();

						CurrentObjectsIDCollection.RemoveID(objectType, id);
					}
					else
					{
						id = IDCollection.RandomElement();
					}

					return true;
				}
			}

			return false;
		}

		private bool PopRandomSpawnSetup2(out ObjectType objectType, out int id)
		{
			objectType = ObjectType.Product;
			id = 0;

			List<Tuple<ObjectType, int>> allRemainingObjects = new List<Tuple<ObjectType, int>>();

			// All types' IDs go into one list so that every remaining entry is equally likely; a
			// null pick returns false.
			foreach (ObjectType enumObjectType in Enum.GetValues(typeof(ObjectType)))
			{
				var IDCollection = CurrentObjectsIDCollection.GetIDCollection(enumObjectType);

				foreach (int IDValue in IDCollection)
				{
					allRemainingObjects.Add(new Tuple<ObjectType, int>(enumObjectType, IDValue));
				}
			}

			var chosenObjectDescription = allRemainingObjects.RandomElement();

			if (chosenObjectDescription != null)
			{
				objectType = chosenObjectDescription.Item1;
				id = chosenObjectDescription.Item2;

				if (!dontRemoveFromCollectionAfterCreate)
				{
					CurrentObjectsIDCollection.RemoveID(chosenObjectDescription.Item1, id);
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Each spawn gets its own point parented to this object; the point's MovableRegistered
		/// event triggers the throw.
		/// </summary>
		private DummySpawnPoint CreateBeginSpawnPoint()
		{
			DummySpawnPoint newSpawnPoint = Instantiate(beginSpawnPointTemplate, SpawnPosition, SpawnRotation, transform);

			newSpawnPoint.MovableRegistered += ProcessMovableAfterRegisteredInSpawnPoint;

			CreatedSpawnPoints.Add(newSpawnPoint);

			return newSpawnPoint;
		}

		private void ProcessMovableAfterRegisteredInSpawnPoint(IMovable movable)
		{
			ActionsManager.Me.Throw(movable, GetRandomThrowDirection(), true, ThrowForce, false);

			if (showOutlineOnSpawnedObjects)
			{
				(movable as Clickable)?.ShowTutorialOutline(true);
			}

			DestroyUnusedSpawnPoints();
		}

		/// <summary>
		/// Resets the helper, yaws it by 0–360° and tilts it by up to throwRollAngleRange° around
		/// its own right axis. Its up vector then lies in a cone of that half-angle around the
		/// parent's up; without a helper, the throw goes straight up.
		/// </summary>
		private Vector3 GetRandomThrowDirection()
		{
			if (throwDirectionHelperTransform == null)
			{
				return Vector3.up;
			}

			float rotationAroundY = UnityEngine.Random.Range(0.0f, 360.0f);
			float rotationAroundX = UnityEngine.Random.Range(0, throwRollAngleRange);

			throwDirectionHelperTransform.localRotation = Quaternion.identity;
			throwDirectionHelperTransform.Rotate(Vector3.up, rotationAroundY);
			throwDirectionHelperTransform.Rotate(Vector3.right, rotationAroundX);

			return throwDirectionHelperTransform.up;
		}

		/// <summary>
		/// Points are gathered first and removed after the loop, since removing inside the index
		/// loop would skip the next entry.
		/// </summary>
		private void DestroyUnusedSpawnPoints()
		{
			List<DummySpawnPoint> destroyedSpawnPoints = new List<DummySpawnPoint>();

			for (int i = 0; i < CreatedSpawnPoints.Count; i++)
			{
				if (CreatedSpawnPoints[i].spawn == null)
				{
					destroyedSpawnPoints.Add(CreatedSpawnPoints[i]);

					Destroy(CreatedSpawnPoints[i].gameObject);
				}
			}

			foreach (DummySpawnPoint destroyedSpawnPoint in destroyedSpawnPoints)
			{
				CreatedSpawnPoints.Remove(destroyedSpawnPoint);
			}
		}
	}
}
