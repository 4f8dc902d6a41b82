/*
 * The base of the kitchen phone.
 */
public class PhoneBase : SpawnPoint
{
}
