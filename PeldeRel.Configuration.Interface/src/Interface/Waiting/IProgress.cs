/*
 * Contract for step-based progress with a text, a step maximum, and cancel and question flags.
 */
namespace PeldeRel.Configuration.Interface.Waiting {
	public interface IProgress {
		string Text { get; set; }

		int Maximum { get; set; }

		void PerformStep();

		void PerformSteps(int number);

		void Reset();

		bool IsCanceled { get; set; }

		bool IsQuestionAnswered { get; set; }
	}
}
