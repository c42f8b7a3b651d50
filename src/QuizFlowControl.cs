/*
 * How the pretest report scene goes on: Normal shows the report; SkipExperiencePretest goes to the parent
 * set-up page instead.
 */
public enum QuizFlowControl
{
    Normal,
    SkipExperiencePretest
}
