// The two endings of stage 10: BadEnd and TrueEnd (lines one tap at a time, pictures, logo, buttons).
using System;
using UnityEngine;

static partial class SceneBuilders
{
	// what both endings hold: the lines, UIManager (sharing), the typewriter label and the tap area over it
	static UILabel EndingCommon(Action advance, Action typed, out GameObject textBtn, out UIManager ui)
	{
		// Both endings create these objects in the same order.
		Camera2D();
		SerifManager serif = B.Add<SerifManager>("SerifManager");
		B.Set(B.Add<SerifDictionary>("SerifDictionary"), "serifManager", serif);
		ui = B.Add<UIManager>("UIManager");
		UILabel text = B.Add<UILabel>("Text");
		// The label starts invisible.
		text.alpha = 0;
		// The typewriter's finish calls the typed action; both endings pass their
		// EnableOverAllTextBtn.
		text.gameObject.AddComponent<TypewriterEffect>().onFinished = typed;
		textBtn = B.Tap2D("OverAllTextBtn", null, false);
		// Each tap on the text area that the raycast reaches calls advance, which is the ending's
		// next-line method.
		B.OnClick(textBtn, advance);
		return text;
	}

	// a picture that fades in (printed as show/hide)
	static UISprite Picture(string name, bool watch = true)
	{
		UISprite s = B.Add<UISprite>(name);
		// At alpha 0, Watch treats the picture as hidden until its alpha rises.
		s.alpha = 0;
		// Backgrounds and fades are passed with watch false so they stay silent.
		if (watch) B.Watched.Add(s);
		return s;
	}

	static UISprite[] Buttons(string[] names, Action[] actions)
	{
		// names[i] is paired with actions[i]; an actions array shorter than names throws while
		// building.
		return B.Many(names.Length, i => {
			GameObject b = B.Tap2D(names[i], null, false);
			B.OnClick(b, actions[i]);
			UISprite s = b.GetComponent<UISprite>();
			// Buttons start invisible and are not watched.
			s.alpha = 0;
			return s;
		});
	}

	static void Build_BadEnd()
	{
		BadEnd be = B.Go("BadEnd").AddComponent<BadEnd>();
		UIManager ui;
		// overAllTextBtn is filled straight from the out parameter.
		be.text = EndingCommon(be.BadEndSerif, be.EnableOverAllTextBtn, out be.overAllTextBtn, out ui);
		// uiManager is not public, so it is set through B.Set.
		B.Set(be, "uiManager", ui);
		be.fadeSprite = Picture("FadeSprite", false);
		// Creates Blood0 and Blood1, each watched.
		be.blood = B.Many(2, i => Picture("Blood" + i));
		be.bg = new[] { Picture("BadEndBG", false) };
		be.eyeEffect = new[] { Picture("EyeEffect", false) };
		be.badEndLogo = Picture("BadEndLogo");
		be.picture = Picture("BadEndPicture");
		be.hintFrame = Picture("HintFrame");
		be.badEndBtns = Buttons(new[] { "TitleBtn", "TweetBtn", "LineBtn" }, new Action[] { be.GoToTitle, be.TweetAction, be.LineAction });
	}

	static void Build_TrueEnd()
	{
		TrueEnd te = B.Go("TrueEnd").AddComponent<TrueEnd>();
		GameObject textBtn;
		UIManager ui;
		te.text = EndingCommon(te.TrueEndSerif, te.EnableOverAllTextBtn, out textBtn, out ui);
		// TrueEnd keeps the tap area's UISprite rather than its GameObject.
		te.overAllTextBtn = textBtn.GetComponent<UISprite>();
		// Created with B.Add instead of Picture, so it keeps its default alpha and is not watched.
		te.fadeSprite = B.Add<UISprite>("FadeSprite");	// the white the stage faded to
		te.cursor = Picture("Cursor", false);
		te.trueEndPicture = new[] { Picture("KanadePicture") };
		te.trueEndLogo = Picture("TrueEndLogo");
		te.compLogo = Picture("CompLogo");
		te.staff = Picture("StaffRoll");
		te.thanksText = Picture("ThanksText");
		te.trueEndBtns = Buttons(new[] { "TitleBtn", "TweetBtn", "LineBtn", "ReportBtn", "ReviewBtn" },
			new Action[] { te.GoToTitle, te.TweetAction, te.LineAction, te.ReportAction, te.ReviewAction });
	}
}
