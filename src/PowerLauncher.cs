/// <summary>
/// Names the powers and the body parts that carry them. A part's value is the index of the
/// character's child that holds its Animator.
/// </summary>
public class PowerLauncher {

	public enum Pouvoir { Aucun, Feu, Plume, Sun }

	public enum Accessoire { Aucun, Tete, Corps, Jambe }
}
