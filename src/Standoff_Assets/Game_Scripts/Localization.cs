/*
 * Looks up player-facing game strings in one of seven languages and fills numbered placeholders in
 * them. A static table holds one LocalazedText per text, each built from seven translations in the
 * order Russian, English, German, French, Italian, Spanish, Portuguese. Every public entry point
 * calls Setup first, which picks a language from Application.systemLanguage while the stored
 * choice is still LOCALIZATION.DEFAULT and keeps it in a static field. GetText then picks the
 * table row by the TEXT_ID's integer value and the translation by the language's integer value
 * minus one, and swaps tokens such as "[1]" for the caller's parameters.
 */
using UnityEngine;

/// <summary>
/// All members are static, so every caller shares one language choice and one text table; there is
/// no per-instance state.
/// </summary>
[System.Serializable]
public class Localization
{
	/// <summary>
	/// Current language, starting at DEFAULT to mark that detection has not run yet. Only Setup
	/// writes it in this class. Its integer value minus one is the translation column used by
	/// GetValue and GetText.
	/// </summary>
	[System.NonSerialized]
	private static LOCALIZATION _value = LOCALIZATION.DEFAULT;

	/// <summary>
	/// Row order is the lookup key: GetText reads _list[(int)id], so each entry's position must
	/// match its TEXT_ID number. Inserting an entry in the middle shifts every later id, while
	/// appending one at the end shifts nothing. Each entry must supply all seven translations in
	/// the same argument order, because one column index is applied to every row. The score and
	/// record rows contain "[1]", which GetText fills from its parameter array. Some
	/// purchase-related rows repeat the English text in every non-Russian column, so those
	/// languages show English for them.
	/// </summary>
	[System.NonSerialized]
	private static LocalazedText[] _list = new LocalazedText[]
	{
		new LocalazedText("Нажмите на выделенную" + "\n" + "кнопку, чтобы узнать" + "\n" + "ее функцию.", "Tap the highlighted" + "\n" + "button to learn" + "\n" + "its function.", "Tippen Sie das markierte" + "\n" + "Symbol an, um mehr über" + "\n" + "seine Funktion zu erfahren.", "Pointez le bouton en" + "\n" + "surbrillance pour connaître" + "\n" + "sa fonction.", "Tocca il pulsante evidenziato" + "\n" + "per scoprirne la funzione.", "Toca el botón resaltado" + "\n" + "para saber su función.", "Toque no botão em" + "\n" + "destaque para" + "\n" + "ver sua função."), 
		new LocalazedText("\n" + "Мгновенно" + "\n" + "разрушает все.", "\n" + "Instantly destroys" + "\n" + "everything", "\n" + "Zerstört alles" + "\n" + "im Nu", "\n" + "Détruit tout" + "\n" + "instantanément", "\n" + "Distrugge tutto" + "\n" + "immediatamente", "\n" + "Destruye todo" + "\n" + "al instante", "\n" + "Destrói tudo" + "\n" + "instantaneamente"), 
		new LocalazedText("\n" + "\n" + "Не повреждает сталь.", "\n" + "\n" + "Doesn't damage steel", "\n" + "Kann Stahl" + "\n" + "nicht beschädigen", "\n" + "N'endommage" + "\n" + "pas l'acier", "\n" + "Non rovina" + "\n" + "l'acciaio", "\n" + "\n" + "No daña el acero", "\n" + "\n" + "Não danifica o aço"), 
		new LocalazedText("\n" + "Сильная" + "\n" + "взрывная волна." + "\n" + "Сгибает сталь.", "\n" + "A heavy blast wave" + "\n" + "Bends steel", "\n" + "Eine heftige" + "\n" + "Druckwelle." + "\n" + "Verbiegt Stahl", "\n" + "Une lourde onde" + "\n" + "de choc." + "\n" + "Plie l'acier", "\n" + "Potente onda" + "\n" + "esplosiva." + "\n" + "Piega l'acciaio", "\n" + "Onda de barrido" + "\n" + "pesada." + "\n" + "Dobla el acero", "\n" + "Uma onda de" + "\n" + "choque pesada." + "\n" + "Dobra o aço"), 
		new LocalazedText("\n" + "\n" + "Стягивает обломки.", "\n" + "\n" + "Draws pieces together", "\n" + "\n" + "Zieht Teile zusammen", "\n" + "Rassemble les" + "\n" + "morceaux au" + "\n" + "même endroit", "\n" + "\n" + "Attrae i detriti ", "\n" + "\n" + "Atrae y une piezas", "\n" + "\n" + "Reúne as peças"), 
		new LocalazedText("\n" + "Взрывает" + "\n" + "установленные" + "\n" + "бомбы.", "\n" + "Detonates" + "\n" + "placed bombs", "\n" + "Lässt die platzierten" + "\n" + "Bomben explodieren", "\n" + "Explose les" + "\n" + "bombes placées", "\n" + "Fa esplodere" + "\n" + "le bombe installate", "\n" + "Detona las bombas" + "\n" + "colocadas", "\n" + "Detona as" + "\n" + "bombas colocadas"), 
		new LocalazedText("\n" + "Уничтожьте" + "\n" + "фейерверки.", "\n" + "Destroy" + "\n" + "fireworks.", "\n" + "Zerstören Sie" + "\n" + "das Feuerwerk.", "\n" + "Détruisez les" + "\n" + "feux d'artifice.", "\n" + "Distruggi fuochi" + "\n" + "d'artificio.", "\n" + "Destruye los fuegos" + "\n" + "artificiales.", "\n" + "Destruir fogos" + "\n" + "de artifício."), 
		new LocalazedText("\n" + "Не повредите" + "\n" + "красные объекты.", "\n" + "Don't damage" + "\n" + "red objects", "\n" + "Beschädigen Sie keine" + "\n" + "roten Objekte", "\n" + "N'endommage pas" + "\n" + "les objets rouges", "\n" + "Non distruggere" + "\n" + "gli oggetti rossi", "\n" + "No daña" + "\n" + "objetos rojos", "\n" + "Não danificam os" + "\n" + "objetos vermelhos"), 
		new LocalazedText("\n" + "Опустите" + "\n" + "конструкцию" + "\n" + "ниже" + "\n" + "зеленой сетки.", "\n" + "Lower the building" + "\n" + "below the green grid", "\n" + "Zerstören Sie das" + "\n" + "Gebäude bis aufs grüne" + "\n" + "Raster hinunter", "\n" + "Le bâtiment effondré" + "\n" + "doit se trouver sous" + "\n" + "la ligne verte", "\n" + "Porta l'edificio al" + "\n" + "di sotto della" + "\n" + "griglia verde", "\n" + "Baja el edificio" + "\n" + "debajo de la" + "\n" + "rejilla verde", "\n" + "Destrua o prédio" + "\n" + "abaixo da grade verde"), 
		new LocalazedText("\n" + "Опустите конструкцию" + "\n" + " ниже зеленой сетки.", "\n" + "Lower the building" + "\n" + "below the green grid", "\n" + "Zerstören Sie das Gebäude" + "\n" + "bis aufs grüne Raster hinunter", "\n" + "Le bâtiment effondré doit se trouver" + "\n" + "sous la ligne verte", "\n" + "Porta l'edificio al di sotto" + "\n" + "della griglia verde", "\n" + "Baja el edificio debajo" + "\n" + "de la rejilla verde", "\n" + "Destrua o prédio abaixo" + "\n" + "da grade verde"), 
		new LocalazedText("\n" + "\n" + "Взорвите все бомбы.", "\n" + "\n" + "Detonate all the bombs", "\n" + "Lassen Sie alle" + "\n" + "Bomben explodieren", "\n" + "Explose toutes" + "\n" + "les bombes", "\n" + "Fai saltare in" + "\n" + "aria tutte le bombe", "\n" + "Detona todas" + "\n" + "las bombas", "\n" + "Detona todas" + "\n" + "as bombas"), 
		new LocalazedText("         Очки : [1]", "        Scores : [1]", "       Punktе : [1]", "        Scores : [1]", "         Punti : [1]", "Puntuaciones : [1]", "  Pontuações : [1]"), 
		new LocalazedText("Рекорд : [1]", "Record : [1]", "Rekord : [1]", "Enregistrer : [1]", "Record : [1]", "Marca : [1]", "Gravar : [1]"), 
		new LocalazedText("Ваш запрос\nобрабатывается.", "Processing\nyour request...", "Processing\nyour request...", "Processing\nyour request...", "Processing\nyour request...", "Processing\nyour request...", "Processing\nyour request..."), 
		new LocalazedText("Покупка была\nуспешной.", "Purchase\nsuccessful", "Purchase\nsuccessful", "Purchase\nsuccessful", "Purchase\nsuccessful", "Purchase\nsuccessful", "Purchase\nsuccessful"), 
		new LocalazedText("Покупка\nне удалась.", "Purchase\nfailed", "Purchase\nfailed", "Purchase\nfailed", "Purchase\nfailed", "Purchase\nfailed", "Purchase\nfailed"), 
		new LocalazedText("Бомбы", "Bombs", "Bomben", "Bombes", "Bombe", "Bombas", "Bombas"), 
		new LocalazedText("Монеты", "Coins", "Münzen", "Pièces", "Monete", "Monedas", "Moedas"), 
		new LocalazedText("Обновить", "Upgrade", "Jetzt kaufen", "Améliorer", "Passa ora", "Actualizar ya", "Atualizar"), 
		new LocalazedText("2 новые локации\n40 новых уровней\n20 новых достижений\nНет рекламы\n300 бонусных монет\nсупербомба в подарок", "2 new locations\n40 new levels\n20 new achievements\nNo Ads\n300 bonus coins\nsuperbomb as a gift", "2 neue Orte\n40 neue Levels\n20 neue Leistungen\nOhne Werbung\n300 Bonusmünzen\nSuperbombe als Geschenk", "2 nouveaux lieux\n40 niveaux inédits\n20 nouveaux défis\nPas de pubs\n300 pièces bonus\nune super-bombe en cadeau", "2 nuovi luoghi\n40 nuovi livelli\n20 nuove conquiste\nNo Pubblicità\n300 monete bonus\nSuperbomba come regalo", "2 nuevas ubicaciones\n40 nuevos niveles\n20 nuevos logros\nNo hay comerciales\n300 monedas de bonus\nsuperbomba de regalo", "2 localidades novas\n40 fases novas\n20 novas conquistas\nSem aunúncios\n300 moedas de bônus\nsuperbomba de presente"), 
		new LocalazedText("Купить", "Purchase\nnow", "Jetzt\nkaufen", "Acheter", "Acquista\nora", "Comprar\nahora", "Comprar\nagora"), 
		new LocalazedText("Уже купил?", "Restore\ntransaction", "Bereits\ngekauft?", "Rétablir la\ntransaction", "Ripristina\ntransazione", "Restaurar\ntransacción", "Restaurar\ntransação"), 
		new LocalazedText("Нужны монеты?", "Need some coins?", "Brauchen\nSie Münzen?", "Vous avez besoin\nde pièces ?", "Servono monete?", "¿Necesitas\nmonedas?", "Precisa\nde moedas?"), 
		new LocalazedText("Играть", "Play", "Jоgar", "Jouer", "Gioca", "Jugar", "Jоgar"), 
		new LocalazedText("Вы действительно\nхотите выйти из игры?", "Exit\nAre you sure?", "Wirklich\nbeenden?", "Quitter\nConfirmer?", "Vuoi\ndavvero uscire?", "Salir\n¿Estás seguro?", "Exit\nTem certeza?"), 
		new LocalazedText("Обновить", "Upgrade now", "Jetzt kaufen", "Améliorer", "Passa ora", "Actualizar ya", "Atualizar"), 
		new LocalazedText("Установите бомбу\nна балке.", "Place a bomb\non the beam", "Legen Sie die Bombe\nauf den Balken.", "Placez une bombe\nsur la poutre.", "Posiziona una\nbomba sulla trave.", "Coloca una bomba\nen la viga.", "Coloque uma bomba\nna viga."), 
		new LocalazedText("Нажмите,\nчтобы взорвать.", "Tap to\ndetonate.", "Zum Sprengen\nantippen.", "Pointez pour\nfaire exploser", "Tocca per\ndetonare.", "Toca para\ndetonar.", "Toque para\ndetonar."), 
		new LocalazedText("Снимите бомбу.", "Remove\nthe bomb.", "Bombe entfernen.", "Retirez la bombe.", "Rimuovi la bomba.", "Quita la bomba.", "Remova a bomba."), 
		new LocalazedText("Установите бомбу так,\nчтобы при взрыве\nпопасть обломком в фейерверк.", "Place the bomb\nto hit the firework\nwith the piece.", "Legen Sie die Bombe,\num das Feuerwerk mit\ndem Balken zu treffen.", "Placez la bombe pour\nque le morceau atteigne\nle feu d'artifice.", "Posiziona la bomba per\ncolpire il fuoco\nd'artificio.", "Coloca la bomba para\ngolpear el cohete\ncon la pieza.", "Coloque a bomba para\natingir os fogos de\nartifício com a peça."), 
		new LocalazedText("Здесь показаны задания,\nкоторые нужно выполнить.\nНажмите на них.", "The tasks you need\nto complete are\nshown here - Tap them.", "Hier sehen Sie offene\nAufgaben - tippen Sie sie an.", "Les tâches à accomplir\ns'affichent ici. Pointez-les.", "Tutti gli incarichi\nda completare sono qui.\nToccali.", "Las tareas que debes\ncompletar se muestran aquí.\nTócalas.", "As tarefas que você\nprecisa completar são\nmostradas aqui - Toque nelas."), 
		new LocalazedText("Новое задание!\nНажмите, чтобы посмотреть.", "New task!\nTap to see.", "Neue Aufgabe!\nZum Ansehen antippen.", "Nouvelle tâche!\n Pointez-la.", "Nuovo incarico!\nTocca per vederlo.", "¡Nueva tarea!\nToca para ver.", "Nova tafefa!\nToque para ver."), 
		new LocalazedText("Сталь слишком прочная.\nИспользуйте красную бомбу.", "The steel's too solid.\nUse the red bomb.", "Der Stahl ist zu stabil -\nbenutzen Sie die rote Bombe.", "Le métal est trop dur.\nUtilisez la bombe rouge.", "L'acciaio è troppo resistente.\nUsa la bomba rossa.", "El acero es muy sólido.\nUsa la bomba roja.", "O aço é sólido demais.\nUse a bomba vermelha."), 
		new LocalazedText("Слишком сложно?\nИспользуйте супербомбу.", "Too hard?\nUse the superbomb", "Wenn es zu hart ist,\nnehmen Sie die Superbombe", "Trop dur ? Utilisez\nla superbombe", "Troppo resistente?\nUsa la superbomba", "¿Muy difícil?\nUsa la superbomba", "Muito duro?\nUse a superbomba"), 
		new LocalazedText("Новое задание!\nНажмите, чтобы посмотреть.", "New task!\nTap to see", "Neue Aufgabe!\nZum Ansehen antippen.", "Nouvelle tâche!\nPointez-la..", "Nuovo incarico!\nTocca per vederlo.", "¡Nueva tarea!\nToca para ver.", "Nova tafefa!\nToque para ver."), 
		new LocalazedText("Неразрушимую балку\nминировать нельзя.", "You can’t place bombs\non indestructible beams.", "Sie können keine Bomben auf\nunzerstörbare Balken legen.", "Impossible de placer des bombes\nsur des poutres indestructibles.", "Non puoi posizionare\nle bombe su travi\nindistruttibili.", "No puedes colocar bombas\nen vigas indestructibles.", "Não é possível colocar\nbombas em vigas\nindestrutíveis."), 
		new LocalazedText("Желтая бомба\nразрушает сталь\nи стягивает обломки\nк эпицентру взрыва.", "The yellow bomb\ndestroys steel and attracts\ndebris to the epicenter.", "Die gelbe Bombe zerstört\nStahl und zieht Trümmer\nins Zentrum der Explosion!", "La bombe jaune vient\nà bout du métal et attire\nles débris vers l'épicentre !", "La bomba gialla distrugge\nl'acciaio e attrae i\ndetriti nell'epicentro!", "¡La bomba amarilla destruye\nel acero y atrae los\nescombros al epicentro!", "A bomba amarela destrói\naço e atrai detritos\npara o epicentro!"), 
		new LocalazedText("Больше фейерверков -\nбольше звезд!", "More fireworks –\nmore stars!", "Mehr Feuerwerk,\nmehr Sterne!", "Plus de feux d'artifice =\nPlus d'étoiles !", "Più fuochi d'artificio,\npiù stelle!", "¡Más fuegos artificiales,\nmás estrellas!", "Mais fogos de artifício -\nmais estrelas!"), 
		new LocalazedText("Хотите получить 3 звезды?\nУничтожьте все фейерверки\nи сэкономьте бомбу.", "Want to get 3 stars?\nDestroy all the fireworks\nand save an extra bomb!", "Sie wollen 3 Sterne?\nZerstören Sie sämtliches Feuerwerk,\num eine Zusatzbombe zu erhalten!", "Vous voulez 3 étoiles?\nDétruisez tous les feux d'artifice\net économisez une bombe!", "Vuoi ottenere 3 stelle?\nDistruggi tutti i fuochi d'artificio\ne risparmia una bomba!", "¿Quieres 3 estrellas?\n¡Destruye todos los fuegos artificiales\ny guárdate una bomba!", "Quer 3 estrelas?\nDestrua todos os fogos de artifício\ne economize uma bomba."), 
		new LocalazedText("Чем мощнее бомба -\nтем дальше летят обломки.", "The more massive a bomb -\nthe farther its pieces fly.", "Je massiver eine Bombe,\ndesto weiter fliegen ihre Stücke.", "Plus la bombe est grosse,\nplus les débris vont loin.", "Più grande è una bomba,\npiù lontano volano i detriti.", "Cuanto más masiva sea una bomba,\nmás lejos volarán sus piezas.", "Quanto maior uma bomba,\nmais longe suas peças voarão."), 
		new LocalazedText("Чтобы взорвать мину,\nпопадите в нее обломком.", "To detonate a mine,\nhit it with a piece.", "Treffen Sie die Minen\nmit den Balken, um sie zu sprengen.", "Heurtez une bombe\navec un débris pour la faire exploser.", "Per far esplodere\nuna mina, colpiscila.", "Para detonar una mina,\ngolpéala con una pieza.", "Para detonar uma mina,\nacerte-a com uma peça."), 
		new LocalazedText("Поздравляем!\nВы получили\nкубок!", "Congratulations!\nYou’ve got\na cup!", "Gratulieren!\nSie haben die\nEtappe geschafft!", "Félicitations!\nVous avez\nterminé le niveau!", "Congratulazioni!\nHai ottenuto\nuna coppa!", "¡Felicidades!\n¡Has ganado\nuna copa!", "Parabéns!\nVocê ganhou\numa taça!"), 
		new LocalazedText("Вы прошли все\nуровни Альпенвилля\nна «золото»", "You have completed\nall of Alpenville\nfor gold", "Sie haben Alpenville\nabgeschlossen und\nGold erhalten", "Vous avez\nrécupéré tout l'or\nd'Alpenville", "Hai completato\ntutti i livelli di Alpenville\nper l'oro", "Has completado\ntodo el oro\nde Alpenville", "Você completou\ntudo de Alpenville\npor ouro"), 
		new LocalazedText("Вы прошли\nвсе уровни\nАльпенвилля", "You have completed\nall of Alpenville", "Sie haben Alpenville\nkomplett abgeschlossen", "Vous avez\nterminé Alpenville", "Hai completato\ntutti i livelli\ndi Alpenville", "Has completado\ntodo Alpenville", "Você completou\ntudo de Alpenville"), 
		new LocalazedText("Пройдите\nвсе уровни\nАльпенвилля", "Complete all\nthe Alpenville\nlevels", "Schließen Sie alle\nAlpenville-Levels ab", "Terminez tous\nles niveaux\nd'Alpenville", "Completa tutti\ni livelli\ndi Alpenville ", "Completa todos\nlos niveles\nde Alpenville", "Complete todos\nos níveis\nde Alpenville"), 
		new LocalazedText("Вы прошли все\nуровни Фанланда\nна «золото»", "You have completed\nall of Funland\nfor gold", "Sie haben Funland\nabgeschlossen und\nGold erhalten", "Vous avez\nrécupéré tout l'or\nde Funland", "Hai completato\ntutti i livelli di Funland\nper l'oro", "Has completado\ntodo el oro\nde Funland", "Você completou\ntudo de Funland\npor ouro"), 
		new LocalazedText("Вы прошли\nвсе уровни\nФанланда", "You have completed\nall of Funland", "Sie haben Funland\nkomplett abgeschlossen", "Vous avez\nterminé Funland", "Hai completato\ntutti i livelli\ndi Funland", "Has completado\ntodo Funland", "Você completou\ntudo de Funland"), 
		new LocalazedText("Пройдите\nвсе уровни\nФанланда", "Complete all\nthe Funland\nlevels", "Schließen Sie\nalle Funland-Levels ab", "Terminez tous\nles niveaux\nde Funland", "Completa tutti\ni livelli\ndi Funland ", "Completa todos\nlos niveles\nde Funland", "Complete todos\nos níveis\nde Funland"), 
		new LocalazedText("Вы прошли все\nуровни Дрим Айленда\nна «золото»", "You have completed\nall of Dream Island\nfor gold", "Sie haben Dream Island\nabgeschlossen und\nGold erhalten", "Vous avez\nrécupéré tout l'or\nde Dream Island", "Hai completato\ntutti i livelli di Dream Island\nper l'oro", "Has completado\ntodo el oro\nde Dream Island", "Você completou\ntudo de Dream Island\npor ouro"), 
		new LocalazedText("Вы прошли\nвсе уровни\nДрим Айленда", "You have completed\nall of Dream Island", "Sie haben Dream Island\nkomplett abgeschlossen", "Vous avez\nterminé Dream Island", "Hai completato\ntutti i livelli\ndi Dream Island", "Has completado\ntodo Dream Island", "Você completou\ntudo de Dream Island"), 
		new LocalazedText("Пройдите\nвсе уровни\nДрим Айленда", "Complete all\nthe Dream Island\nlevels", "Schließen Sie alle\nDream Island-Levels ab", "Terminez tous\nles niveaux\nde Dream Island", "Completa tutti\ni livelli\ndi Dream Island ", "Completa todos\nlos niveles\nde Dream Island", "Complete todos\nos níveis\nde Dream Island"), 
		new LocalazedText("Всего", "Altogether", "Insgesamt", "Complètement", "Totale", "En total", "Todos")
	};

	/// <summary>
	/// Returns the same zero-based column index GetText uses for the current language, so callers
	/// can choose their own per-language data in step with the text table.
	/// </summary>
	public static int GetValue()
	{
		// Runs detection first, so the result is computed from a detected language and never from
		// the DEFAULT starting value.
		Setup();
		// Subtracting one turns the enum's numeric value into an array index: a language whose
		// enum value is 1 maps to column 0, the first argument of each LocalazedText.
		return (int)_value - 1;
	}

	/// <summary>
	/// Lazy, repeat-safe detection. It does work only while _value is still DEFAULT. Once a
	/// language has been stored, every later call returns at the first check.
	/// </summary>
	private static void Setup()
	{
		if (_value == LOCALIZATION.DEFAULT)
		{
			// English is set first as the fallback. Any system language that none of the checks
			// below matches stays English.
			_value = LOCALIZATION.ENGLISH;
			// The platform language is read into a local once, and each check below compares
			// against that local.
			SystemLanguage language = Application.systemLanguage;
			// The checks are separate ifs rather than an else-if chain. Each one compares against
			// a different SystemLanguage value, so at most one can match and their order does not
			// change the result.
			if (language == SystemLanguage.Russian)
				_value = LOCALIZATION.RUSSIAN;
			// Ukrainian has no column of its own and is shown the Russian translations.
			if (language == SystemLanguage.Ukrainian)
				_value = LOCALIZATION.RUSSIAN;
			// Belarusian is likewise mapped to the Russian column.
			if (language == SystemLanguage.Belarusian)
				_value = LOCALIZATION.RUSSIAN;
			// Each remaining language maps to its own column: German, French, Italian, Spanish and
			// Portuguese.
			if (language == SystemLanguage.German)
				_value = LOCALIZATION.GERMAN;
			if (language == SystemLanguage.French)
				_value = LOCALIZATION.FRENCH;
			if (language == SystemLanguage.Italian)
				_value = LOCALIZATION.ITALIAN;
			if (language == SystemLanguage.Spanish)
				_value = LOCALIZATION.SPANISH;
			if (language == SystemLanguage.Portuguese)
				_value = LOCALIZATION.PORTUGUESE;
		}
	}

	/// <summary>
	/// Convenience overload for texts without placeholders. Any "[n]" tokens in the translation are
	/// returned unchanged.
	/// </summary>
	public static string GetText(TEXT_ID id)
	{
		// Passes a null parameter array so the two-argument overload skips its replacement loop.
		return GetText(id, (string[])null);
	}

	public static string GetText(TEXT_ID id, string[] @params)
	{
		// Detection must run before indexing, because the column index is derived from _value.
		Setup();
		// An id whose integer value falls outside _list throws IndexOutOfRangeException, as does a
		// language value whose minus-one index falls outside the entry's translations. No fallback
		// text is substituted.
		string text = _list[(int)id].values[(int)_value - 1];
		// A null array returns the raw translation. An empty array does the same, because the loop
		// below runs zero times.
		if (@params != null)
		{
			// Tokens are replaced in order from [1] upward, and every occurrence of each token is
			// replaced. For example, the English record row "Record : [1]" with {"120"} becomes
			// "Record : 120". Tokens that have no matching parameter stay in the text, and extra
			// parameters without a token change nothing. Because the passes run in sequence, a
			// value substituted for [1] that itself contains "[2]" is rewritten by the next pass.
			for (int i = 0; i < @params.Length; i++)
				text = text.Replace("[" + (i + 1).ToString() + "]", @params[i]);
		}
		// The returned string keeps every embedded "\n" from the table, so multi-line layouts come
		// out exactly as written in each translation.
		return text;
	}
}
