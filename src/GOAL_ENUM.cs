/*
 * A goal id as a type; its values are GoalManager's goal ids.
 */
public enum GOAL_ENUM
{
}
