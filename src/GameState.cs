public enum GameState { Start, Main, Stop, Aid, Over }
