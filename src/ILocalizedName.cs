/// <summary>
/// Interface for models that needs localized name and description. 
/// </summary>
public interface ILocalizedName {

	/// <summary>
	/// Gets the localized name.
	/// </summary>
	/// <value>The name.</value>
	string name { get; }

	/// <summary>
	/// Gets the localized description.
	/// </summary>
	/// <value>The description.</value>
	string description { get; }

}
