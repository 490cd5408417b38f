// Xamarin.Forms 5 has its own Menu type; in the app's files a plain `Menu` means the maker's menu page, as they were written.
global using Menu = Bravatec.Xamarin.Forms.Menu.Menu;
