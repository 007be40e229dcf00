/*
 * Shows one arena result record. SetPlate works out attack and defense win percentages from the
 * victory and defeat counts, then sends ranking, score, rates, wins and battle totals to the
 * labels through the public setters. Most of those setters fill a template from the text manager,
 * with the value as the only format argument.
 */
using UnityEngine;

// ランキング, 所持メダル, 勝率, 勝利数, 対戦数

public class ArenaResultPlate : MenuPrefabBase {
	private ArenaResultSoloData data_;
	
	[SerializeField] private UILabel ranking_text_;
	[SerializeField] private UILabel score_text_;

	[SerializeField] private UILabel attack_rate_text_;
	[SerializeField] private UILabel attack_win_text_;
	[SerializeField] private UILabel attack_total_text_;

	[SerializeField] private UILabel defense_rate_text_;
	[SerializeField] private UILabel defense_win_text_;
	[SerializeField] private UILabel defense_total_text_;

	public void SetPlate(ArenaResultSoloData data){
		int attack_per = 0;
		int defense_per = 0;
		data_ = data;

		// The percentage is an integer and truncates: 2 wins and 1 defeat give 200/3 = 66. With no
		// battles the rate is 0, which also avoids dividing by zero.
		if(this.data_.victory_ + this.data_.defeat_ > 0){
			attack_per = (this.data_.victory_ * 100)/(this.data_.victory_ + this.data_.defeat_);
		}else{
			attack_per = 0;
		}
		
		// Defense uses the same rule; 1 win and 3 defeats give 100/4 = 25.
		if(this.data_.def_victory_ + this.data_.def_defeat_ > 0){
			defense_per = (this.data_.def_victory_ * 100)/(this.data_.def_victory_ + this.data_.def_defeat_);
		}else{
			defense_per = 0;			
		}

		this.SetRanking(this.data_.ranking_);
		this.SetScore(this.data_.score_);

		this.SetWinRate(attack_per);
		this.SetWinNumber(this.data_.victory_);
		// The battle count is wins plus defeats, so nothing else is added to it.
		this.SetBattleNumber(this.data_.victory_ + this.data_.defeat_);

		this.SetDefWinRate(defense_per);
		this.SetDefWinNumber(this.data_.def_victory_);
		this.SetDefBattleNumber(this.data_.def_victory_ + this.data_.def_defeat_);


	}

	public void SetRanking(int in_number){
		// A ranking of 0 is shown as a dash instead of a number.
		if(in_number == 0){
			this.ranking_text_.text = "-";
		}else{
			this.ranking_text_.text = in_number.ToString();
		}
	}

	public void SetScore(int in_number){
		this.score_text_.text = in_number.ToString();
	}

	/// <summary>
	/// The attack and defense rates share the arena_result_per template, and wins and battle counts
	/// likewise share their templates; only the target label differs.
	/// </summary>
	public void SetWinRate(int in_number){
		TextManager tex_manager = GameSystem.instance.text_manager;
		TextManager.TextData data = tex_manager.GetTextData("arena_result_per");
		
		this.attack_rate_text_.text = string.Format(data.text, in_number);
	}

	public void SetWinNumber(int in_number){
		TextManager tex_manager = GameSystem.instance.text_manager;
		TextManager.TextData data = tex_manager.GetTextData("arena_result_win");
		
		this.attack_win_text_.text = string.Format(data.text, in_number);
	}

	public void SetBattleNumber(int in_number) {
		TextManager tex_manager = GameSystem.instance.text_manager;
		TextManager.TextData data = tex_manager.GetTextData("arena_result_battle");
		
		this.attack_total_text_.text = string.Format(data.text, in_number);
	}

	public void SetDefWinRate(int in_number){
		TextManager tex_manager = GameSystem.instance.text_manager;
		TextManager.TextData data = tex_manager.GetTextData("arena_result_per");
		
		this.defense_rate_text_.text = string.Format(data.text, in_number);
	}

	public void SetDefWinNumber(int in_number){
		TextManager tex_manager = GameSystem.instance.text_manager;
		TextManager.TextData data = tex_manager.GetTextData("arena_result_win");
		
		this.defense_win_text_.text = string.Format(data.text, in_number);
	}

	public void SetDefBattleNumber(int in_number) {
		TextManager tex_manager = GameSystem.instance.text_manager;
		TextManager.TextData data = tex_manager.GetTextData("arena_result_battle");
		
		this.defense_total_text_.text = string.Format(data.text, in_number);
	}
}
