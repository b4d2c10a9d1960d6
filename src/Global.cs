/*
 * Holds static state shared across scenes: run counters, flags, social profile and friend data,
 * and display text. Static fields survive Application.LoadLevel, so scene code has to reset values
 * itself, as DeadPlayer does with the counters before a reload. DeadPlayer clears dead_player when
 * it handles a death and sets star_send to true.
 */
using UnityEngine;

public class Global {
	/// <summary>
	/// Coin, score and bunny counts for the current run. DeadPlayer zeroes all three before
	/// reloading a level but leaves max_bunny unchanged.
	/// </summary>
	public static int num_monet = 0;
	public static int num_score = 0;
	public static int num_bunny = 0;
	public static int max_bunny=0;

	public static bool sound_onoff = false;
	/// <summary>
	/// When this is raised, a DeadPlayer whose object is not named next_livel clears it in Update
	/// and runs the death sequence.
	/// </summary>
	public static bool dead_player = false;

	/// <summary>
	/// This is an instance field, unlike the rest, so it belongs to a Global object and is not
	/// shared.
	/// </summary>
	public AudioClip music;

//-- vk_id
	public static string vk_name = null;
	/// <summary>
	/// DeadPlayer posts the score to the wall only when this is non-empty; null or an empty string
	/// skips the post.
	/// </summary>
	public static string vk_id = null;
	public static string vk_photo = null;

//-- stat
	public static int visits = 0;
	/// <summary>
	/// DeadPlayer sets this to true on every death or level end, whether or not a wall post was
	/// made.
	/// </summary>
	public static bool star_send=false;

	public static bool score_refresh=true;

	public static string str_next = "Еще";
	public static string str_back = "Назад";
	public static string str_close = "Закрыть";
	public static string str_shop ="ПОДАРКИ";
	/// <summary>
	/// Strings containing {0} are format templates. For example, string.Format(str_shop_money, 25)
	/// yields text ending in "(25)".
	/// </summary>
	public static string str_shop_money = "ПОДАРКИ - У Вас монет ({0})";
	public static string str_shop_moneyno ="ПОДАРКИ - У Вас нехватает монет ({0}), для подарка.";

	public static string str_shop_frends_priz = "Выберите Друга, кому желаете сделать подарок.";
	public static string str_shop_sebepodarok = "СДЕЛАТЬ СЕБЕ ПОДАРОК";

	public static string str_priglasit = "Пригласить";
	public static string str_nawall = "На стену";

	public static string str_test =null;

	public static int str_num = 0;
	public static string str_bay = "ЦЕНА ({0})";

	public static string str_windows = "ТОП             ИМЯ                 МОНЕТ            ОЧКОВ";

	/// <summary>
	/// DeadPlayer formats this with num_score in place of {0} before posting it.
	/// </summary>
	public static string str_send1 = "Мой Рекод в игре Приключения Литл Пони {0}. Вы сможете стать лучше меня? Играйте тут: vk.com/appYOUR_APP_ID";
	public static string str_send2 = "window.open('http://ponygames.example/igry-poni/','игры дружба это чудо мой маленький пони')";
	public static string str_send3 = "Игра Литл Пони приключения Пинки Пай. Другие игры Дружба это Чудо тут: http://ponygames.example/igry-poni/";
	public static string str_send4 = "Мой скромный Подарок для тебя. Жду ответный подарок: vk.com/appYOUR_APP_ID";

	/// <summary>
	/// These are three parallel arrays with a fixed capacity of 1024, so index i in each one refers
	/// to the same friend.
	/// </summary>
	public static string[] frends_id = new string[1024];
	public static string[] frends_foto = new string[1024];
	public static string[] frends_name = new string[1024];
	
	public static int frends_num=0;

//-- control
	public static bool[] androd_control = new bool[5];
	public static GameObject[] androd_control_object= new GameObject[5];
//-- lang
	public static string[] str_lider = new string[] {"Рейтинг","Rating","Rating"};
	/// <summary>
	/// {0} is placed before the line break, and {1} follows the score label.
	/// </summary>
	public static string[] str_name_score = new string[] {"{0} \n очков: {1}","{0} \n score: {1}","{0} \n score: {1}"};
	public static string[] str_alert = new string[] {"Сообщение","Alert","Alert"};
	public static string[] str_you_sure = new string[] {"Вы уверены, что хотите выйти из игры?","Are you sure you want to quit the game?","Are you sure you want to quit the game?"};
	public static string[] str_quit = new string[] {"Да","Quit","Quit"};
	public static string[] str_return = new string[] {"Нет","Return","Return"};

	public static int social_game = 0;
	public static int Select_Language =0;
	public static int icon_game = 0;

	public static string[] dialog_txt=new string[] {"Спасибо тебе, что посетил нашу волшебную страну. Нам нужна твоя помощь, спаси заблудившихся зайчиков и приведи их домой.",
													"Thank you that visited our magical country. We need your help, save stray rabbits and bring them home.",
													"Ich danke dir, dass besuchte unsere Magische Land. Wir brauchen deine Hilfe, rette sich Hasen und fuhre Sie nach Hause."};

	/// <summary>
	/// {0} and {1} are the number of bunnies found and the total, in that order in the sentence.
	/// </summary>
	public static string[] dialog_txt2=new string[] {"Вы нашли {0} из {1} зайчиков, моглибы лучше! Благодарим тебя за помощь, теперь ты можешь купить наряды используя найденные монеты для твоей пони и одень ее красиво.",
													 "You have found {0} from {1} rabbits, could be better! Thank you for the help, now you can buy outfits using the found coins for your pony and dress her beautifully.",
													 "Sie haben gefunden {0} von {1} Kaninchen, könnte besser sein! Wir danken dir fur die Hilfe, jetzt kannst du die kaufen Outfits mit gefundenen Munzen fur deine Ponys und Dress up Ihr schön."};
}
