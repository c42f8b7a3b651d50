/*
 * Starts a pretest from the classroom menu: getquiz loads the exam QuizSaveData.ExamID for the child
 * from lobby/GetPreTest (kept in the memory cache) and fills QuizSaveData for the chain of games (the
 * games' scenes in order, the stages of each, the questions, their bundle and token), then goes to the
 * first game's scene.
 */
using LitJson;
using UnityEngine;

public class QuizManager : MonoBehaviour
{
    public void getquiz()
    {
        string examId = QuizSaveData.ExamID;
        WwwTextLoader loader = WwwTextLoader.Create();
        loader.Setup.BaseUrl = ServerDefine.GameServerHost + "lobby/GetPreTest";
        loader.Setup.Get.Add("ChildID", PlayerPrefs.GetString("cid"));
        loader.Setup.Post.Add("uid", PlayerPrefs.GetString("uid"));
        loader.Setup.Post.Add("access_token", PlayerPrefs.GetString("AccessToken"));
        loader.Setup.Post.Add("ExamID", examId);
        loader.AddExceptionHandler<UIWwwGameLoaderRetry>();
        loader.AddLoading<UIWwwLoading>();
        loader.OnLoadedFinish += (string content) => StartQuiz(examId, JsonMapper.ToObject(content.Substring(content.IndexOf("{"))));
        loader.Load();
    }

    private void StartQuiz(string examId, JsonData quiz)
    {
        QuizSaveData.InitialAll();
        QuizSaveData.IsPlayingQuiz = true;
        QuizSaveData.ExamID = examId;
        PlayerPrefs.SetString("ExamId", examId);
        QuizSaveData.QuizAllData = quiz;
        QuizSaveData.GameJsonArray = quiz["games"];
        QuizSaveData.OneGameStage = (int)quiz["stage"];
        QuizSaveData.AssetBundleName = (string)quiz["bundle"];
        QuizSaveData.Access_token_pretest = (string)quiz["question"]["token"];
        QuizSaveData.StartTime = Time.time;
        Teleportation.Goto((string)QuizSaveData.GameJsonArray[0]);
    }
}
