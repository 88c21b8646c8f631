public class AppConstants {

	// products that the menu asks the store about
	public static string[] productList = { "unlock_remove_ads" };
}
