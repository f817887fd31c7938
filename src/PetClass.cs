using System.Collections.Generic;

namespace SydeDex
{
	/// <summary>
	/// The character's pets.
	/// </summary>
	public class PetClass
	{
		/// <summary>
		/// The ten pet slots; an empty slot has DatabaseID 0.
		/// </summary>
		public List<SinglePetClass> AllPets = new List<SinglePetClass>();
		/// <summary>
		/// The slot of the pet that is out; -1 when none is.
		/// </summary>
		public int ActivePetIndex = -1;
		/// <summary>
		/// The pet kept out for fighting.
		/// </summary>
		public string AlwaysActivePetName = "";
		/// <summary>
		/// The pet for Huyết Tế.
		/// </summary>
		public string HuyetTePetName = "";
		/// <summary>
		/// The pet for Cộng Sinh.
		/// </summary>
		public string CongSinhPetName = "";

		/// <summary>
		/// Fills the ten pet slots with empty ones.
		/// </summary>
		public PetClass()
		{
			for (int i = 0; i < 10; i++)
			{
				AllPets.Add(new SinglePetClass());
			}
		}
	}
}
