namespace startup
{
	/// <summary> License system flag </summary>
	public enum LicSys : uint
	{
		/// <summary> floating license </summary>
		FlexLM = 0,
		/// <summary> network license </summary>
		Nortaro = 1
	}

	/// <summary> Type of product </summary>
	enum ProductType
	{
		/// <summary> Commercial edition </summary>
		Commercial = 0,
		/// <summary> Silent Install edition </summary>
		Silent = 1,
		/// <summary> Student edition </summary>
		Sudent = 2,
		/// <summary> Educational edition </summary>
		Educational = 3,
		/// <summary> Night Install edition </summary>
		NightInstall = 4
	}
}
