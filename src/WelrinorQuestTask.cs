/// <summary>
/// One quest goal matched by type and identifier; it is completed once counter reaches endCounter,
/// so a task left with endCounter 0 is complete from the start.
/// </summary>
public class WelrinorQuestTask {
    public WelrinorQuestTask() {
        this.counter = 0;
    }

    public WelrinorQuestType type { get; set; }

    public string identifier { get; set; }

    public int counter { get; set; }

    public int endCounter { get; set; }

    public bool IsCompleted() {
        return (this.counter >= this.endCounter);
    }

    public override string ToString() {
        return string.Format("[WelrinorQuestTask: type={0}, identifier={1}, counter={2}, endCounter={3}]", this.type, this.identifier, this.counter, this.endCounter);
    }
}
