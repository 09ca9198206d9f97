/*
 * Gives the hero an endless idle pulse: it stretches y to 1.1 and back, half a second each way,
 * until removeIdleAction kills the sequence.
 */
using UnityEngine;
using DG.Tweening;

public class MiniGameHeroBehavior : MonoBehaviour {

	DG.Tweening.Sequence idleSeq;

	Vector3 initPos;

	public MiniGameHeroBehavior init() {
		
		addIdleAction();

		return this;
	}

	public void addIdleAction() {
		idleSeq = DG.Tweening.DOTween.Sequence();
		idleSeq.Append(transform.DOScale(new Vector3(1, 1.1f, 1), 0.5f));
		idleSeq.Append(transform.DOScale(new Vector3(1,1,1), 0.5f));
		idleSeq.SetLoops(-1);
	}

	public void removeIdleAction() {
		idleSeq.Kill();
	}
}
