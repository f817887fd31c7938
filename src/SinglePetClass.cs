namespace SydeDex
{
	/// <summary>
	/// One pet slot.
	/// </summary>
	public class SinglePetClass
	{
		/// <summary>
		/// The pet's ID in the world (compared with monster IDs).
		/// </summary>
		public int ID;
		/// <summary>
		/// The pet's own ID; 0 for an empty slot.
		/// </summary>
		public int DatabaseID;
		/// <summary>
		/// The pet's name.
		/// </summary>
		public string PetName = "";
	}
}
